/*
 * Loads map markers from an XML file named after the object in the Data folder under the startup
 * path, and exposes them as MarkerControls. The constructor runs StartReadXml, which builds one
 * MarkerControl per marker element, reading type, x and y from attributes and further properties
 * from child elements through SetMarkerControlXMLProperty. A second path, StartRead and Start,
 * scans plain text for key=value tokens with PATTERN; a new marker begins at each key that starts
 * with name, and values are applied through SetMarkerControlProperty. Both paths end with
 * coordinates stored as fractions of the map image.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;

namespace MarkersReaders
{
    public class ObjectsReader
    {
        private string ObjectsText;
        private Size m_ImageSize;
        /// <summary>
        /// Matches key=value tokens: the key is letters and digits joined by underscores, a dot or
        /// a dash, and the value may also contain spaces and commas between alphanumeric runs.
        /// Exactly one '=' per match keeps Split('=') at two parts.
        /// </summary>
        private const string PATTERN = @"[A-Za-z0-9]+((_+|(\.|\-){1})[A-Za-z0-9]+)*=[A-Za-z0-9]+((_+|\s+|(\.|\,|\-){1})[A-Za-z0-9]+)*";
        public List<OblivionMap.MarkerControl> MarkerControls = new List<OblivionMap.MarkerControl>();

        /// <summary>
        /// The image size is stored, but loading does not depend on it; coordinates read from XML
        /// are already fractions.
        /// </summary>
        public ObjectsReader(string ObjectName, Size ImageSize)
        {
            this.m_ImageSize = ImageSize;
            StartReadXml(DataPath(ObjectName));
        }
        public static string DataFolder()
        {
            return Path.Combine(Application.StartupPath, "Data");
        }
        public static string DataPath(string ObjectName)
        {
            return Path.Combine(DataFolder(), ObjectName + ".xml");
        }
        public static string ImagePath(string ObjectName)
        {
            return Path.Combine(DataFolder(), ObjectName + ".jpg");
        }
        private void SetMarkerControlProperty(OblivionMap.MarkerControl Marker, string pname, string pvalue)
        {
            // Only the leading letters of the key count, so "Name_2" and "name" both select the
            // name case, and keys without a case are ignored.
            pname = Regex.Match(pname, "[A-Za-z]*").ToString().ToLower();
            switch (pname)
            {
                case "name":
                    Marker.Caption = pvalue;
                    break;
                case "x": 
                    // The value is parsed with the current culture after '.' becomes ','. With a
                    // comma-decimal culture, x=1085.5 parses to 1085.5 and 1085.5 / 2171 gives
                    // 0.5; a y of 875.5 likewise gives 0.5 over 1751.
                    pvalue = pvalue.Replace('.', ',');
                    Marker.XPercent = double.Parse(pvalue) / 2171.0;
                    break;
                case "y":
                    pvalue = pvalue.Replace('.', ',');
                    Marker.YPercent = double.Parse(pvalue) / 1751.0;
                    break;
                case "type":
                    Marker.ObjectType = OblivionMap.MarkerControl.GetObjectType(pvalue);
                    break;
                case "desc":
                    Marker.Description = pvalue;
                    break;
            }
        }
        private void SetMarkerControlXMLProperty(OblivionMap.MarkerControl Marker, string pname, string pvalue)
        {
            // Names are matched exactly and case-sensitively; any element with an unlisted name is
            // skipped.
            switch (pname)
            {
                case "name":
                    Marker.Caption = pvalue;
                    break;
                case "x":
                    // Swaps '.' for the culture's currency decimal separator so double.Parse under
                    // the current culture accepts values such as "0.25" in comma-decimal locales.
                    pvalue = pvalue.Replace(@".", System.Globalization.NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator);
                    Marker.XPercent = double.Parse(pvalue);
                    break;
                case "y":
                    pvalue = pvalue.Replace(@".", System.Globalization.NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator);
                    Marker.YPercent = double.Parse(pvalue);
                    break;
                case "type":
                    Marker.ObjectType = OblivionMap.MarkerControl.GetObjectType(pvalue);
                    break;
                case "description":
                    Marker.Description = pvalue;
                    break;
                case "mapgate":
                    Marker.MapGate = pvalue;
                    break;
                case "activestate":
                    int value = 0;
                    // A value that does not parse leaves 0, and casting through byte wraps larger
                    // numbers, so 256 also becomes state 0.
                    int.TryParse(pvalue, out value);
                    Marker.ActiveType = (OblivionMap.MarkerActiveType)((byte)value);
                    break;
                case "photolinks":
                    Marker.SetPhotoLinks(pvalue);
                    break;
            }
        }
        private void Start()
        {
            MarkerControls = new List<OblivionMap.MarkerControl>();
            MatchCollection PropStrings = Regex.Matches(ObjectsText, PATTERN, RegexOptions.IgnoreCase);
            OblivionMap.MarkerControl tempObj = null;
            string[] PropAndValue;
            string prop, value;
            foreach (Match PropString in PropStrings)
            {
                PropAndValue = PropString.Value.Split('=');
                if ((PropAndValue != null) && (PropAndValue.Length == 2))
                {
                    prop = PropAndValue[0];
                    value = PropAndValue[1];
                    // A key starting with name closes the pending marker and opens a new one, so
                    // the first record must start with a name key or the property has no marker to
                    // go to.
                    if (prop.ToLower().IndexOf("name") == 0)
                    {
                        if (tempObj != null) this.MarkerControls.Add(tempObj);
                        tempObj = new OblivionMap.MarkerControl();
                    }

                    SetMarkerControlProperty(tempObj, prop, value);
                }
            }
            // Adds the last marker, which no following name key would otherwise add.
            if (tempObj != null) this.MarkerControls.Add(tempObj);
        }
        private void StartRead(string FilePath)
        {
            ObjectsText = System.IO.File.ReadAllText(FilePath);
            Start();
        }
        private void StartReadXml(string FilePath)
        {
            MarkerControls = new List<OblivionMap.MarkerControl>();
            XmlDocument doc = new XmlDocument();
            // With no resolver, external DTDs and entities are not fetched while loading.
            doc.XmlResolver = null;
            doc.Load(FilePath);
            XmlNode xRoot = doc.DocumentElement;
            if (xRoot != null)
            {
                // Only direct marker children of the root element are read.
                XmlNodeList xNodes = xRoot.SelectNodes("marker");
                OblivionMap.MarkerControl tempObj;
                for (int i = 0; i < xNodes.Count; i++)
                {
                    tempObj = new OblivionMap.MarkerControl();
                    // type, x and y must be present as attributes; a missing one leaves the
                    // indexer returning null and .Value throws.
                    tempObj.ObjectType = OblivionMap.MarkerControl.GetObjectType(xNodes[i].Attributes["type"].Value);
                    SetMarkerControlXMLProperty(tempObj,"x",xNodes[i].Attributes["x"].Value);
                    SetMarkerControlXMLProperty(tempObj,"y",xNodes[i].Attributes["y"].Value);
                    // Child elements are applied after the attributes, so a child named type, x or
                    // y overrides the attribute value.
                    foreach (XmlNode xnode in xNodes[i].ChildNodes)
                    {
                        SetMarkerControlXMLProperty(tempObj, xnode.Name, xnode.InnerText);
                    }
                    MarkerControls.Add(tempObj);
                }
            }
        }
    }
}
