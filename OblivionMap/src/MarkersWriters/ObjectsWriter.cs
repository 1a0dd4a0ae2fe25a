/*
 * Builds an XML document with a single markers root and one marker element per list item, in list
 * order. The type name and x/y go in as attributes; name, description, mapgate, activestate and
 * photolinks go in as child elements. The document is then saved to the path
 * ObjectsReader.DataPath gives for the name, replacing any existing file.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace MarkersWriters
{
    /// <summary>
    /// Writes markers to Data/&lt;name&gt;.xml in the form that ObjectsReader.StartReadXml reads
    /// back. The constructor writes the file at once.
    /// </summary>
    public class ObjectsWriter
    {
        public ObjectsWriter(string ObjectName, List<OblivionMap.MarkerControl> MarkerControls)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement xRoot = doc.CreateElement("markers");
            doc.AppendChild(xRoot);
            foreach (OblivionMap.MarkerControl mc in MarkerControls)
            {
                XmlElement xMarker = doc.CreateElement("marker");
                xMarker.SetAttribute("type", OblivionMap.MarkerControl.GetMarkerIconTypeName(mc.ObjectType));
                // Written with a dot, which ObjectsReader swaps for the current culture's separator.
                xMarker.SetAttribute("x", mc.XPercent.ToString("R", CultureInfo.InvariantCulture));
                // The "R" format keeps full double precision, so a value such as 1/3 reads back
                // exactly equal, as the round-trip test checks.
                xMarker.SetAttribute("y", mc.YPercent.ToString("R", CultureInfo.InvariantCulture));
                AddElement(xMarker, "name", mc.Caption);
                AddElement(xMarker, "description", mc.Description);
                AddElement(xMarker, "mapgate", mc.MapGate);
                // The state is stored as its numeric value, not its name.
                AddElement(xMarker, "activestate", ((byte)mc.ActiveType).ToString());
                AddElement(xMarker, "photolinks", mc.GetPhotoLinks());
                xRoot.AppendChild(xMarker);
            }
            // An empty list still produces a file containing only an empty markers root.
            doc.Save(MarkersReaders.ObjectsReader.DataPath(ObjectName));
        }

        private static void AddElement(XmlElement Parent, string Name, string Value)
        {
            XmlElement xElement = Parent.OwnerDocument.CreateElement(Name);
            // A null or empty value still gets an element, so every marker carries all five
            // children.
            if (!string.IsNullOrEmpty(Value)) xElement.InnerText = Value;
            Parent.AppendChild(xElement);
        }
    }
}
