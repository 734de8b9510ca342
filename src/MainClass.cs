partial class MainClass {
    /// <summary>
    /// Holds the script engine; it stays null until RunCode creates it.
    /// </summary>
    static Produire.ScriptEngine engine = null;
    /// <summary>
    /// Cache of loaded assemblies keyed by assembly name, shared by Resolve, the static constructor
    /// and RunCode. A null value records a name whose load was already attempted and failed.
    /// </summary>
    public static System.Collections.Generic.Dictionary<string, System.Reflection.Assembly> list = new System.Collections.Generic.Dictionary<string, System.Reflection.Assembly> ();
    /// <summary>
    /// Reads the embedded resource set "KeyKnowledge.PApplication" in this assembly, where each
    /// assembly's raw bytes are stored under its full name.
    /// </summary>
    static System.Resources.ResourceManager rm = new System.Resources.ResourceManager ("KeyKnowledge.PApplication", typeof(MainClass).Assembly);
    
    /// <summary>
    /// AssemblyResolve handler that serves embedded assemblies from the cache. On the first request
    /// for a name it stores null before loading. If the resource is missing or the bytes fail to
    /// load, the exception is swallowed and null stays cached. A repeated request, including one
    /// made while that load is still running, then returns null without another attempt.
    /// </summary>
    static System.Reflection.Assembly Resolve (object sender, System.ResolveEventArgs args)
    {
        string 名前 = args.Name;
        if (!list.ContainsKey (名前)) {
            list [名前] = null;
            try {
                var アセンブリ = System.Reflection.Assembly.Load ((byte[])rm.GetObject (名前));
                // Stored under the requested name and under the loaded assembly's own full name,
                // which may differ from it.
                list [名前] = list [アセンブリ.FullName] = アセンブリ;
            } catch {
            }
        }
        return list [名前];
    }
    
    /// <summary>
    /// Runs before Main. It loads ten embedded assemblies eagerly and records each under its own
    /// FullName. A missing resource makes GetObject return null, and Assembly.Load then throws, so
    /// startup fails here rather than later.
    /// </summary>
    static MainClass ()
    {
        // Subscribed before any load so that errors raised during startup also reach
        // HandleException.
        System.AppDomain.CurrentDomain.UnhandledException += HandleException;
        System.Reflection.Assembly a;
        a = System.Reflection.Assembly.Load ((byte[])rm.GetObject ("utopiat.Host, Version=0.1.0.0, Culture=neutral, PublicKeyToken=cdfd51753ea89a11"));
        list [a.FullName] = a;
        a = System.Reflection.Assembly.Load ((byte[])rm.GetObject ("Produire.Core, Version=0.1.0.0, Culture=neutral, PublicKeyToken=cdfd51753ea89a11"));
        list [a.FullName] = a;
        a = System.Reflection.Assembly.Load ((byte[])rm.GetObject ("utopiat.Control, Version=1.0.0.0, Culture=neutral, PublicKeyToken=cdfd51753ea89a11"));
        list [a.FullName] = a;
        a = System.Reflection.Assembly.Load ((byte[])rm.GetObject ("Produire.WinControl, Version=1.0.0.0, Culture=neutral, PublicKeyToken=cdfd51753ea89a11"));
        list [a.FullName] = a;
        a = System.Reflection.Assembly.Load ((byte[])rm.GetObject ("Produire.CoreLibrary, Version=1.0.0.0, Culture=neutral, PublicKeyToken=cdfd51753ea89a11"));
        list [a.FullName] = a;
        a = System.Reflection.Assembly.Load ((byte[])rm.GetObject ("Produire.File, Version=1.0.0.0, Culture=neutral, PublicKeyToken=cdfd51753ea89a11"));
        list [a.FullName] = a;
        a = System.Reflection.Assembly.Load ((byte[])rm.GetObject ("Produire.Crypto, Version=1.0.0.0, Culture=neutral, PublicKeyToken=cdfd51753ea89a11"));
        list [a.FullName] = a;
        a = System.Reflection.Assembly.Load ((byte[])rm.GetObject ("Produire.Data, Version=1.0.0.0, Culture=neutral, PublicKeyToken=cdfd51753ea89a11"));
        list [a.FullName] = a;
        a = System.Reflection.Assembly.Load ((byte[])rm.GetObject ("Produire.Data.Base, Version=1.0.0.0, Culture=neutral, PublicKeyToken=cdfd51753ea89a11"));
        list [a.FullName] = a;
        a = System.Reflection.Assembly.Load ((byte[])rm.GetObject ("Produire.Data.Grid, Version=1.0.0.0, Culture=neutral, PublicKeyToken=cdfd51753ea89a11"));
        list [a.FullName] = a;
        
        // Hooked only after the eager loads. Later requests for these names are then answered from
        // the cache, and any other name is tried against the resources.
        System.AppDomain.CurrentDomain.AssemblyResolve += Resolve;
    }
    
    /// <summary>
    /// Windows Forms needs a single-threaded apartment on the UI thread.
    /// </summary>
    [System.STAThread]
    public static void Main (string[] args)
    {
        System.Windows.Forms.Application.EnableVisualStyles ();
        System.Windows.Forms.Application.SetCompatibleTextRenderingDefault (false);
        // Runtime initialisation happens before the instance is created and before any plugin or
        // engine setup in RunCode.
        Produire.RuntimeHelper.InitApp ();
        var m = new MainClass ();
        m.RunCode (args);
    }
    
    internal void RunCode (string[] args)
    {
        // The cache is replaced by whatever GetResourceAssemblies returns for it. From here on,
        // Resolve is unhooked and no longer answers requests.
        list = Produire.TypeModel.PluginManager.GetResourceAssemblies (list);
        System.AppDomain.CurrentDomain.AssemblyResolve -= Resolve;
        Produire.TypeModel.PluginManager.LoadBaseLibrary ();
        var plugins = new Produire.TypeModel.PluginManager ();
        // Each key must match the full name recorded by the static constructor. If the returned
        // dictionary lacks one, the indexer throws KeyNotFoundException. Each assembly is
        // registered as a standard plugin together with its file name.
        plugins.LoadAsStandard (list ["utopiat.Host, Version=0.1.0.0, Culture=neutral, PublicKeyToken=cdfd51753ea89a11"], "utopiat.Host.dll");
        plugins.LoadAsStandard (list ["Produire.Core, Version=0.1.0.0, Culture=neutral, PublicKeyToken=cdfd51753ea89a11"], "Produire.Core.dll");
        plugins.LoadAsStandard (list ["utopiat.Control, Version=1.0.0.0, Culture=neutral, PublicKeyToken=cdfd51753ea89a11"], "utopiat.Control.dll");
        plugins.LoadAsStandard (list ["Produire.WinControl, Version=1.0.0.0, Culture=neutral, PublicKeyToken=cdfd51753ea89a11"], "Produire.WinControl.dll");
        plugins.LoadAsStandard (list ["Produire.CoreLibrary, Version=1.0.0.0, Culture=neutral, PublicKeyToken=cdfd51753ea89a11"], "Produire.CoreLibrary.dll");
        plugins.LoadAsStandard (list ["Produire.File, Version=1.0.0.0, Culture=neutral, PublicKeyToken=cdfd51753ea89a11"], "Produire.File.dll");
        plugins.LoadAsStandard (list ["Produire.Crypto, Version=1.0.0.0, Culture=neutral, PublicKeyToken=cdfd51753ea89a11"], "Produire.Crypto.dll");
        plugins.LoadAsStandard (list ["Produire.Data, Version=1.0.0.0, Culture=neutral, PublicKeyToken=cdfd51753ea89a11"], "Produire.Data.dll");
        plugins.LoadAsStandard (list ["Produire.Data.Base, Version=1.0.0.0, Culture=neutral, PublicKeyToken=cdfd51753ea89a11"], "Produire.Data.Base.dll");
        plugins.LoadAsStandard (list ["Produire.Data.Grid, Version=1.0.0.0, Culture=neutral, PublicKeyToken=cdfd51753ea89a11"], "Produire.Data.Grid.dll");
        
        // The entry assembly supplies the script sources loaded below.
        var asm = System.Reflection.Assembly.GetEntryAssembly ();
        // The notifier type is named by an assembly-qualified string pointing into
        // Produire.WinControl, and it is set before the engine is constructed.
        Produire.ScriptEngine.SetMessageNotifierName ("Produire.CoreLibrary.WinFormMessageNotifier, Produire.WinControl, Version=1.0.0.0, Culture=neutral, PublicKeyToken=cdfd51753ea89a11");
        engine = new Produire.ScriptEngine ();
        engine.ApplicationArguments = args;
        engine.SetDreamer ();
        engine.SetInvokeControl ();
        engine.LoadAppResource ("KeyKnowledge.PApplication");
        // Loads the ten listed .rdrx units from the entry assembly under the "KeyKnowledge" name,
        // in this order.
        var src = Produire.Parser.SourceUnit.Load (asm, "KeyKnowledge", new string[] {
            "トップ画面.rdrx",
            "マイデータ.rdrx",
            "メニュー画面.rdrx",
            "目標設定.rdrx",
            "出題システム.rdrx",
            "ペーパーテスト印刷.rdrx",
            "カスタマイズ.rdrx",
            "設定.rdrx",
            "データ暗号化.rdrx",
            "共有機能.rdrx",
        });
        // Runs the loaded sources with the plugins registered above; the arguments were passed in
        // earlier through ApplicationArguments.
        engine.Run (src, plugins);
    }
}
