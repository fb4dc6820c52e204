// Development check, not part of the game: compiles every file under a folder with Roslyn and
// prints each error, method bodies included (a plain build stops at the first missing types).
// Usage, from the project's root:
//   dotnet msbuild src/Game.csproj -t:ResolveReferences -getItem:ReferencePath | grep -oE '"Identity": "[^"]+"' | cut -d'"' -f4 > /tmp/refs.txt
//   dotnet run --project .ci/diag -- src /tmp/refs.txt
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
// args: srcdir refsfile
var files = Directory.GetFiles(args[0], "*.cs", SearchOption.AllDirectories);
var opts = new CSharpParseOptions(LanguageVersion.Latest);
var trees = files.Select(f => CSharpSyntaxTree.ParseText(File.ReadAllText(f), opts, f)).ToList();
var refs = File.ReadAllLines(args[1]).Where(l => l.Length > 0).Select(l => MetadataReference.CreateFromFile(l));
var comp = CSharpCompilation.Create("Game", trees, refs, new CSharpCompilationOptions(OutputKind.DynamicallyLinkedLibrary, allowUnsafe: true));
foreach (var d in comp.GetDiagnostics())
  if (d.Severity == DiagnosticSeverity.Error) Console.WriteLine(d.ToString());
