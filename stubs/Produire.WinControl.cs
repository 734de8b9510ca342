// Stand-in for the script runtime's Windows Forms library: only the message notifier that the
// program names, made by the stand-in ScriptEngine.
namespace Produire.CoreLibrary {
    public class WinFormMessageNotifier {
    }
}
