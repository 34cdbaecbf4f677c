using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;

public sealed class XmlToJsonConverter {
    public XmlToJsonConverter() {
    }

    /// <summary>
    /// A null string throws from StringReader. The result is whatever JsonUtils.JsonObject.fbc
    /// makes of the root's object.
    /// </summary>
    public static object XmlStringToJson(string xml) {
        XDocument document;
        using (XmlReader reader = XmlReader.Create(new StringReader(xml), CreateReaderSettings())) {
            document = XDocument.Load(reader);
        }

        return JsonUtils.JsonObject.fbc(ElementToJObject(document.Root));
    }

    /// <summary>
    /// CloseInput is false, so the caller keeps ownership of the stream and must dispose it.
    /// </summary>
    public static object XmlStreamToJson(Stream stream) {
        XDocument document;
        using (XmlReader reader = XmlReader.Create(stream, CreateReaderSettings())) {
            document = XDocument.Load(reader);
        }

        return JsonUtils.JsonObject.fbc(ElementToJObject(document.Root));
    }

    /// <summary>
    /// DTDs are skipped, no resolver loads external content, and whitespace-only nodes are dropped.
    /// </summary>
    private static XmlReaderSettings CreateReaderSettings() {
        return new XmlReaderSettings {
            DtdProcessing = DtdProcessing.Ignore,
            XmlResolver = null,
            IgnoreWhitespace = true,
            CloseInput = false
        };
    }

    private static JObject ElementToJObject(XElement element) {
        JObject result = new JObject();
        foreach (XAttribute attribute in element.Attributes()) {
            result.Add(attribute.Name.LocalName, attribute.Value);
        }

        IEnumerable<XElement> children = element.Elements();
        // Namespaces are dropped, so same-named children from different namespaces merge. A child
        // named like an attribute makes JObject.Add throw.
        foreach (IGrouping<string, XElement> group in children.GroupBy(child => child.Name.LocalName)) {
            string name = group.ElementAt(0).Name.LocalName;
            if (group.Count() > 1) {
                JArray array = new JArray();
                foreach (XElement child in group) {
                    array.Add(ElementToJObject(child));
                }

                result.Add(name, array);
            } else {
                result.Add(name, ElementToJObject(group.ElementAt(0)));
            }
        }

        // This removes the children from the caller's document. Afterwards Value holds only the
        // element's own direct text, not its descendants' text.
        element.Elements().Remove();
        if (!string.IsNullOrEmpty(element.Value)) {
            string key = StringResolver.ResolveString(982735281);
            // The prefix is added until the key is unused, so text never overwrites an attribute
            // or child of the same name.
            for (; result[key] != null; key = StringResolver.ResolveString(982759417) + key) {
            }

            result.Add(key, element.Value);
        }

        return result;
    }
}
