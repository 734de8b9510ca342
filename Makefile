# Builds the runtime's stand-in libraries, the program and the tests into bin/ with Mono's mcs.
MCS = mcs -nologo
OLD = utopiat.Host Produire.Core
NEW = utopiat.Control Produire.WinControl Produire.CoreLibrary Produire.File Produire.Crypto Produire.Data Produire.Data.Base Produire.Data.Grid
LIBS = $(patsubst %,bin/%.dll,$(OLD) $(NEW))
SCREENS = $(wildcard src/*.rdrx)

all: bin/MainClass.exe bin/Tests.exe

$(OLD:%=bin/%.dll): V = -define:V01
bin/%.dll: stubs/*.cs
	@mkdir -p bin
	$(MCS) -target:library -r:System.Windows.Forms $(V) -out:$@ stubs/Version.cs $(wildcard stubs/$*.cs)

# One byte[] entry a library, named as MainClass names it, with the publisher's key token.
bin/KeyKnowledge.PApplication.resources: $(LIBS)
	csharp -e 'var w = new System.Resources.ResourceWriter ("$@"); foreach (var f in "$^".Split ()) w.AddResource (System.Reflection.AssemblyName.GetAssemblyName (f).FullName.Replace ("PublicKeyToken=null", "PublicKeyToken=cdfd51753ea89a11"), System.IO.File.ReadAllBytes (f)); w.Close ();'

bin/MainClass.exe: src/*.cs $(SCREENS) bin/KeyKnowledge.PApplication.resources
	$(MCS) -target:winexe -r:System.Windows.Forms -r:bin/Produire.Core.dll -out:$@ src/*.cs \
		-resource:bin/KeyKnowledge.PApplication.resources $(foreach s,$(SCREENS),-resource:$s,KeyKnowledge.$(notdir $s))

bin/Tests.exe: tests/Tests.cs
	$(MCS) -out:$@ $<

test: all
	xvfb-run -a mono bin/Tests.exe
