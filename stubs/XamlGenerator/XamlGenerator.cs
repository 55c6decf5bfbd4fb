// Stand-in for the Windows Phone SDK's XAML build step: for each XAML file with an x:Class it writes
// the other half of that partial class, a field for each x:Name element and InitializeComponent.
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Microsoft.CodeAnalysis;

namespace XamlGenerator
{
    [Generator]
    public class XamlGenerator : IIncrementalGenerator
    {
        static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";

        public void Initialize(IncrementalGeneratorInitializationContext context)
        {
            var files = context.AdditionalTextsProvider.Where(file => file.Path.EndsWith(".xaml"))
                .Combine(context.CompilationProvider.Select((compilation, _) => compilation.AssemblyName));
            context.RegisterSourceOutput(files, (output, pair) =>
            {
                var root = XElement.Parse(pair.Left.GetText().ToString());
                var className = (string)root.Attribute(X + "Class");
                if (className == null)
                    return;
                var fileName = System.IO.Path.GetFileName(pair.Left.Path);
                var fields = root.Descendants().Where(e => e.Attribute(X + "Name") != null)
                    .Select(e => (name: e.Attribute(X + "Name").Value, type: TypeOf(e.Name))).ToList();
                var dot = className.LastIndexOf('.');
                var code = new StringBuilder();
                code.Append($"namespace {className.Substring(0, dot)}\n{{\n    partial class {className.Substring(dot + 1)}\n    {{\n");
                foreach (var field in fields)
                    code.Append($"        internal {field.type} {field.name};\n");
                code.Append("\n        public void InitializeComponent()\n        {\n");
                // The real build step puts the XAML file's project folder in this path. This stub
                // uses only the file name.
                code.Append($"            global::System.Windows.Application.LoadComponent(this, new global::System.Uri(\"/{pair.Right};component/{fileName}\", global::System.UriKind.Relative));\n");
                foreach (var field in fields)
                    code.Append($"            {field.name} = ({field.type})FindName(\"{field.name}\");\n");
                code.Append("        }\n    }\n}\n");
                output.AddSource(fileName + ".g.cs", code.ToString());
            });
        }

        /// <summary>
        /// The default XAML namespace is System.Windows.Controls; "clr-namespace:NS;assembly=A" is NS.
        /// </summary>
        static string TypeOf(XName name)
        {
            // Silverlight's default XAML namespace covers several CLR namespaces. This stub maps
            // it only to System.Windows.Controls.
            var ns = name.NamespaceName.StartsWith("clr-namespace:")
                ? name.NamespaceName.Substring("clr-namespace:".Length).Split(';')[0]
                : "System.Windows.Controls";
            return $"global::{ns}.{name.LocalName}";
        }
    }
}
