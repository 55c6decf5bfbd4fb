// Stand-in for Silverlight's XAML parser: builds a XAML file, embedded in the app, on the stand-in
// types. What they don't model (StaticResource, styles, layout, attached properties) is passed over.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace WindowsPhone
{
    internal static class XamlLoader
    {
        private static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";

        internal static XElement Read(Assembly assembly, string file)
        {
            using var stream = assembly.GetManifestResourceStream(file);
            return stream == null ? null : XElement.Load(stream);
        }

        /// <summary>
        /// The x:Class of the file, or null when the assembly holds no such XAML.
        /// </summary>
        internal static Type ClassOf(Assembly assembly, string file)
        {
            var root = Read(assembly, file);
            return root == null ? null : assembly.GetType((string)root.Attribute(X + "Class"));
        }

        /// <summary>
        /// Builds the element onto target, or onto a new object of its type when target is null.
        /// Events are hooked to the component's methods; "{Binding X}" reads property X of item.
        /// </summary>
        internal static object Build(XElement element, object target, object component, Dictionary<string, object> names, object item)
        {
            var result = target ?? Activator.CreateInstance(TypeOf(element.Name));
            if (result is DataTemplate template)
            {
                template.Content = element.Elements().First();
                return template;
            }
            var type = result.GetType();
            foreach (var attribute in element.Attributes())
            {
                if (attribute.Name == X + "Name")
                    names[attribute.Value] = result;
                if (attribute.Name.Namespace != XNamespace.None)
                    continue;
                var handled = type.GetEvent(attribute.Name.LocalName);
                var property = type.GetProperty(attribute.Name.LocalName);
                if (handled != null)
                {
                    var method = component.GetType().GetMethod(attribute.Value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    handled.AddEventHandler(result, Delegate.CreateDelegate(handled.EventHandlerType, component, method));
                }
                else if (property != null && property.CanWrite)
                {
                    object value = attribute.Value;
                    if (attribute.Value.StartsWith("{Binding "))
                        value = item.GetType().GetProperty(attribute.Value[9..^1].Trim()).GetValue(item);
                    if (value != null && property.PropertyType.IsInstanceOfType(value))
                        property.SetValue(result, value);
                }
            }
            foreach (var child in element.Elements())
            {
                // <Type.Property> fills that property; any other child is the content.
                var dot = child.Name.LocalName.IndexOf('.');
                var property = dot < 0
                    ? type.GetProperty(result is Panel ? "Children" : "Content")
                    : type.GetProperty(child.Name.LocalName.Substring(dot + 1));
                if (property == null)
                    continue;
                foreach (var part in dot < 0 ? new[] { child } : child.Elements())
                {
                    var built = Build(part, null, component, names, item);
                    if (property.GetValue(result) is IList list)
                        list.Add(built);
                    else
                        property.SetValue(result, built);
                }
            }
            return result;
        }

        /// <summary>
        /// The default namespace is System.Windows.Controls or System.Windows;
        /// "clr-namespace:NS;assembly=A" is NS, among the stand-in types.
        /// </summary>
        private static Type TypeOf(XName name)
        {
            var stubs = typeof(XamlLoader).Assembly;
            if (name.NamespaceName.StartsWith("clr-namespace:"))
                return stubs.GetType(name.NamespaceName.Substring("clr-namespace:".Length).Split(';')[0] + "." + name.LocalName, true);
            return stubs.GetType("System.Windows.Controls." + name.LocalName) ?? stubs.GetType("System.Windows." + name.LocalName, true);
        }
    }
}
