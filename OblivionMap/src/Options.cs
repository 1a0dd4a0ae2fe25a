/*
 * Holds the application settings, per-map settings, marker colors and window states, and moves
 * them to and from Options.xml. Load fills the fields from the file and falls back to
 * DefaultOptions when the file is missing or cannot be read. It hands sections to LoadMaps,
 * LoadMarkers and LoadForms, each of which catches its own errors and keeps what it managed to
 * read. Save builds a fresh document through SaveMaps, SaveMarkers and SaveForms and overwrites
 * the file. GetOptions and GetMapFormsOptions copy a stored FormState onto a live form whose name
 * matches, ignoring case.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Collections.Generic;
using System.Drawing;


namespace OblivionMap
{
    /// <summary>
    /// Класс для хранения настроек
    /// </summary>
    public class Options
    {
        /// <summary>
        /// Настройки приложения
        /// </summary>
        public AppOptions appOptions;
        /// <summary>
        /// Настройки форм
        /// </summary>
        public List<FormState> formStates;
        /// <summary>
        /// Настройки карт
        /// </summary>
        public List<MapOptions> Maps;
        /// <summary>
        /// Настройки маркеров
        /// </summary>
        public MarkerOptions markerOptions;

        /// <summary>
        /// Настройки приложения по-умолчанию
        /// </summary>
        private void DefaultOptions()
        {
            // Used when no settings file exists or it fails to load: one map, Cyrodiil, at the
            // origin, with 100 percent zoom, titles shown and every marker type enabled.
            // formStates is not touched here.
            appOptions = new AppOptions();
            appOptions.ActiveMap = "Cyrodiil";
            appOptions.Maps = new string[] { "Cyrodiil" };

            Maps = new List<MapOptions>();
            MapOptions map = new MapOptions();
            map.Location = new Point(0, 0);
            map.MapName = "Cyrodiil";
            map.ZoomPercent = 100;
            map.ShowTitles = true;
            map.ObjectTypes = new List<MarkerIconType>();
            // Enum.GetValues yields every defined MarkerIconType, so a newly added enum member is
            // enabled by default without edits here.
            foreach (MarkerIconType type in Enum.GetValues(typeof(MarkerIconType)))
            {
                 map.ObjectTypes.Add(type);
            }
            Maps.Add(map);

            this.markerOptions = new MarkerOptions();
            // activeTypeColors is a struct held in a field, so these assignments change the stored
            // value in place.
            this.markerOptions.activeTypeColors.Active = Color.Green;
            this.markerOptions.activeTypeColors.Visited = Color.Yellow;
            this.markerOptions.activeTypeColors.Unvisited = Color.White;
        }

        /// <summary>
        /// Преобразовать строку в цвет
        /// </summary>
        /// <param name="ColorString">Строка описания цвета</param>
        /// <returns></returns>
        public static Color GetColorFromString(string ColorString)
        {
            try
            {
                // Tries a color name first, then hex. "Red" is a known color and is returned as
                // is; "00FF00" is not, so it gets a leading '#' and is read as "#00FF00", pure
                // green. A null or empty string throws inside the outer try and gives Color.Empty,
                // as does text that ColorTranslator cannot parse.
                string sString = ColorString.Trim();
                Color color = Color.FromName(sString);
                if (!color.IsKnownColor)
                {
                    // Text that already starts with '#' is passed on unchanged.
                    if (sString[0] != '#')
                        sString = sString.Insert(0, "#");

                    try
                    {
                        color = ColorTranslator.FromHtml(sString);
                    }
                    catch
                    {
                        return Color.Empty;
                    }
                }

                return color;
            }
            catch
            {
                return Color.Empty;
            }
        }

        /// <summary>
        /// Размер, язложние и состояние переданной формы
        /// </summary>
        /// <param name="form">Форма</param>
        /// <returns>Структура с состоянием формы</returns>
        public static FormState GetFormOptions(Form form)
        {
            // Copies the form's current bounds, window state and visibility. The name is the key
            // that GetOptions and GetMapFormsOptions match on.
            FormState formState = new FormState();
            formState.FormName = form.Name;
            formState.Size = form.Size;
            formState.Location = form.Location;
            formState.WindowState = form.WindowState;
            formState.Visible = form.Visible;

            return formState;
        }

        /// <summary>
        /// Установить размеры и положение переданной формы, используя настройки формы для текущей карты
        /// </summary>
        /// <param name="form">Форма, для которой нужно загружать настройки</param>
        /// <param name="MapName">Имя текущей карты</param>
        public void GetMapFormsOptions(Form form, string MapName)
        {
            // Every map whose name matches, ignoring case, is searched, so with duplicate names
            // the last match wins. A matching map with no form states ends the whole search.
            foreach (MapOptions map in Maps)
            {
                if (map.MapName.ToLower() != MapName.ToLower())
                    continue;
                if (map.formStates == null)
                    break;

                foreach (FormState formState in map.formStates)
                {
                    // Only the first form state carrying this form's name is applied.
                    if (formState.FormName.ToLower() == form.Name.ToLower())
                    {
                        form.Size = formState.Size;
                        form.Location = formState.Location;
                        form.WindowState = formState.WindowState;
                        form.Visible = formState.Visible;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Установить положение и размеры переданной формы
        /// </summary>
        /// <param name="form"></param>
        public void GetOptions(Form form)
        {
            // Without loaded form states, the form keeps its current bounds.
            if (this.formStates != null)
            {
                foreach (FormState formState in this.formStates)
                {
                    if (formState.FormName.ToLower() == form.Name.ToLower())
                    {
                        form.Size = formState.Size;
                        form.Location = formState.Location;
                        form.WindowState = formState.WindowState;
                        form.Visible = formState.Visible;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Загрузить настройки
        /// </summary>
        public void Load()
        {
            try
            {


                // A missing file is not an error: defaults are used and no message is shown.
                if (!File.Exists(OptionsFilePath()))
                {
                    DefaultOptions();
                    return;
                }

                XmlDocument xmlOptions = new XmlDocument();
                // With no resolver, references in the file to external DTDs or entities are not
                // fetched.
                xmlOptions.XmlResolver = null;
                xmlOptions.Load(OptionsFilePath());

                XmlNode optionsXml = xmlOptions.DocumentElement;
                if (optionsXml != null)
                {
                    XmlNode appOptionsXml = optionsXml.SelectSingleNode("AppOptions");
                    // If AppOptions is absent, appOptions stays as it was and is not replaced with
                    // defaults.
                    if (appOptionsXml != null)
                    {
                        this.appOptions = new AppOptions();

                        XmlNode activeMapXml = appOptionsXml.SelectSingleNode("ActiveMap");
                        // A missing element leaves ActiveMap or Maps null.
                        if (activeMapXml != null)
                            this.appOptions.ActiveMap = activeMapXml.InnerText;

                        XmlNode mapsXml = appOptionsXml.SelectSingleNode("Maps");
                        // The list is stored as names each ending in '#', e.g. "Cyrodiil#Other#".
                        // RemoveEmptyEntries drops the empty piece after the last '#', giving two
                        // names.
                        if (mapsXml != null)
                            this.appOptions.Maps = mapsXml.InnerText.Split(new string[] { "#" }, StringSplitOptions.RemoveEmptyEntries);
                    }

                    LoadMaps(optionsXml);
                    LoadMarkers(optionsXml);
                    // Only the root's own Forms element is read here; each map's Forms element is
                    // read by LoadMaps.
                    this.formStates = LoadForms(optionsXml);
                }
            }
            catch
            {
                MessageBox.Show("Ошибка загрузки настроек.");
                // A settings file that cannot be read gives the defaults, as a missing one does.
                DefaultOptions();
            }
        }

        /// <summary>
        /// Извлечь настройки форм из Xml
        /// </summary>
        /// <param name="optionsXml">Xml нода с настройками</param>
        private List<FormState> LoadForms(XmlNode optionsXml)
        {
            // Returns a list that is never null. It is empty when there is no Forms element; on a
            // bad entry it holds the forms read before it, after a message is shown.
            List<FormState> states = new List<FormState>();

            try
            {
                XmlNode formsXml = optionsXml.SelectSingleNode("Forms");
                if (formsXml == null)
                    return states;

                XmlNodeList formXmlList = formsXml.SelectNodes("Form");
                if (formXmlList == null)
                    return states;

                foreach (XmlNode formXml in formXmlList)
                {
                    FormState formState = new FormState();
                    // A Form element without a name attribute throws here and ends the rest of the
                    // list.
                    formState.FormName = formXml.Attributes["name"].Value;
                    XmlNode locationXml = formXml.SelectSingleNode("Location");
                    if (locationXml != null)
                    {
                        // Location and Size are stored as "x,y" and "width,height"; a missing
                        // element leaves the zero default.
                        string[] locations = locationXml.InnerText.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                        formState.Location = new Point(int.Parse(locations[0]), int.Parse(locations[1]));
                    }
                    XmlNode sizeXml = formXml.SelectSingleNode("Size");
                    if (sizeXml != null)
                    {
                        string[] sizes = sizeXml.InnerText.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                        formState.Size = new Size(int.Parse(sizes[0]), int.Parse(sizes[1]));
                    }
                    XmlNode windowsStateXml = formXml.SelectSingleNode("WindowState");
                    if (windowsStateXml != null)
                    {
                        // WindowState is stored as the enum's integer value, as SaveForms writes
                        // it.
                        formState.WindowState = (FormWindowState)(int.Parse(windowsStateXml.InnerText));
                    }
                    XmlNode visibleXml = formXml.SelectSingleNode("Visible");
                    if (visibleXml != null)
                    {
                        // bool.Parse reads the "True" or "False" text that bool.ToString writes in
                        // SaveForms.
                        formState.Visible = bool.Parse(visibleXml.InnerText);
                    }

                    states.Add(formState);
                }
            }
            catch
            {
                MessageBox.Show("Ошибка загрузки настроек форм.");
            }
            return states;
        }

        /// <summary>
        /// Извлечь настройки карт из Xml
        /// </summary>
        /// <param name="optionsXml">Xml нода с настройками</param>
        public void LoadMaps(XmlNode optionsXml)
        {
            try
            {
                // Replaces any earlier map list even when no Maps element exists, so a file
                // without one yields an empty list rather than the defaults.
                this.Maps = new List<MapOptions>();

                // SelectSingleNode with a bare name looks only at direct children, so this finds
                // the root's list of Map elements and not the name list under AppOptions.
                XmlNode mapsXml = optionsXml.SelectSingleNode("Maps");
                if (mapsXml == null)
                    return;
                XmlNodeList mapsXmlList = mapsXml.SelectNodes("Map");

                foreach (XmlNode mapXml in mapsXmlList)
                {
                    // Each map has its own try, so a map that fails to parse is dropped silently
                    // and the rest still load. Examples are a map without a name attribute or with
                    // a non-numeric type.
                    try
                    {
                        MapOptions mapOptions = new MapOptions();
                        mapOptions.MapName = mapXml.Attributes["name"].Value;
                        mapOptions.ObjectTypes = new List<MarkerIconType>();
                        XmlNode typesXml = mapXml.SelectSingleNode("Types");
                        if (typesXml != null)
                        {
                            // Types holds integer enum values with a trailing comma, e.g. "0,2,5,"
                            // gives three types; an empty element gives an empty list.
                            string[] types = typesXml.InnerText.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                            // The cast accepts any integer, including one the enum does not
                            // define.
                            foreach (string t in types)
                                mapOptions.ObjectTypes.Add((MarkerIconType)int.Parse(t));
                        }

                        // A missing ZoomPercent leaves zero and a missing ShowTitles leaves false;
                        // only DefaultOptions sets 100 and true.
                        XmlNode zoomXml = mapXml.SelectSingleNode("ZoomPercent");
                        if (zoomXml != null)
                            mapOptions.ZoomPercent = int.Parse(zoomXml.InnerText);

                        XmlNode locationXml = mapXml.SelectSingleNode("Location");
                        if (locationXml != null)
                        {
                            string[] locations = locationXml.InnerText.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                            mapOptions.Location = new Point(int.Parse(locations[0]), int.Parse(locations[1]));
                        }

                        XmlNode titlesVisXml = mapXml.SelectSingleNode("ShowTitles");
                        if (titlesVisXml != null)
                            mapOptions.ShowTitles = bool.Parse(titlesVisXml.InnerText);

                        //Настройки форм для карт
                        mapOptions.formStates = LoadForms(mapXml);


                        this.Maps.Add(mapOptions);
                    }
                    catch
                    { }
                }
            }
            catch
            {
                // After an outer error, the maps read before it remain in the list.
                MessageBox.Show("Ошибка загрузки настроек карт.");
            }
        }

        /// <summary>
        /// Извлечь настройки маркеров из Xml
        /// </summary>
        /// <param name="optionsXml">Xml нода с настройками</param>
        public void LoadMarkers(XmlNode optionsXml)
        {
            try
            {
                // A fresh MarkerOptions starts with all three colors as Color.Empty, and only
                // colors present in the file are replaced. The green, yellow and white of
                // DefaultOptions therefore do not apply here.
                this.markerOptions = new MarkerOptions();

                XmlNode markerOptionsXml = optionsXml.SelectSingleNode("MarkerOptions");
                if (markerOptionsXml != null)
                {

                    XmlNode activeTypeColorsXml = markerOptionsXml.SelectSingleNode("ActiveTypeColors");
                    if (activeTypeColorsXml != null)
                    {
                        XmlNode visitedXml = activeTypeColorsXml.SelectSingleNode("Visited");
                        if (visitedXml != null)
                        {
                            // A value that GetColorFromString cannot read is stored as Color.Empty
                            // rather than raising an error.
                            this.markerOptions.activeTypeColors.Visited = Options.GetColorFromString(visitedXml.InnerText);
                        }
                        XmlNode unvisitedXml = activeTypeColorsXml.SelectSingleNode("Unvisited");
                        if (unvisitedXml != null)
                        {
                            this.markerOptions.activeTypeColors.Unvisited = Options.GetColorFromString(unvisitedXml.InnerText);
                        }
                        XmlNode activeXml = activeTypeColorsXml.SelectSingleNode("Active");
                        if (activeXml != null)
                        {
                            this.markerOptions.activeTypeColors.Active = Options.GetColorFromString(activeXml.InnerText);
                        }
                    }
                }
            }
            catch
            {
                // Even after an exception, markerOptions remains the new object, holding the
                // colors read so far.
                MessageBox.Show("Ошибка загрузки настроек маркеров.");
            }
        }

        /// <summary>
        /// Путь к файлу с настройками
        /// </summary>
        /// <returns>Путь к файлу с настройками</returns>
        public static string OptionsFilePath()
        {
            // The file sits in the executable's folder, not in a per-user location.
            return System.IO.Path.Combine(Application.StartupPath, "Options.xml");
        }

        /// <summary>
        /// Сохранить настройки в файл
        /// </summary>
        public void Save()
        {
            // Builds the whole document anew, so nothing from the old file is kept. The file is
            // overwritten only by the final Save call, so an exception before it leaves the old
            // file in place.
            XmlDocument xmlOptions = new XmlDocument();
            XmlNode optionsXml = xmlOptions.CreateElement("Options");
            xmlOptions.AppendChild(optionsXml);

            XmlNode appOptionsXml = xmlOptions.CreateElement("AppOptions");
            optionsXml.AppendChild(appOptionsXml);

            XmlNode activeMapXml = xmlOptions.CreateElement("ActiveMap");
            activeMapXml.InnerText=this.appOptions.ActiveMap;
            appOptionsXml.AppendChild(activeMapXml);

            XmlNode mapsXml = xmlOptions.CreateElement("Maps");
            string mapsText = "";
            // Each name is followed by '#', e.g. {"Cyrodiil"} becomes "Cyrodiil#", the format Load
            // splits.
            foreach (string s in this.appOptions.Maps)
                mapsText = mapsText + s + "#";
            mapsXml.InnerText = mapsText;
            appOptionsXml.AppendChild(mapsXml);


            // The order here only sets element order in the file; Load finds each section by name.
            SaveMaps(optionsXml, xmlOptions);
            SaveMarkers(optionsXml, xmlOptions);
            SaveForms(this.formStates,optionsXml, xmlOptions);

            xmlOptions.Save(OptionsFilePath());
        }

        /// <summary>
        /// Сохранить настройки форм в Xml
        /// </summary>
        /// <param name="states">Сохраняемые настройки форм</param>
        /// <param name="OptionsXml">Элемент Xml, в котором сохранить</param>
        /// <param name="xmlDocument">Документ Xml</param>
        public void SaveForms(List<FormState> states,XmlNode OptionsXml, XmlDocument xmlDocument)
        {
            XmlNode FormsXml = xmlDocument.CreateElement("Forms");
            OptionsXml.AppendChild(FormsXml);

            // Entries are written in list order as Location, Size, WindowState as an integer, and
            // Visible as "True" or "False", the forms LoadForms parses.
            foreach (FormState formState in states)
            {
                XmlNode FormXml = xmlDocument.CreateElement("Form");
                ((XmlElement) FormXml).SetAttribute("name",formState.FormName);
                FormsXml.AppendChild(FormXml);

                XmlNode LocationXml = xmlDocument.CreateElement("Location");
                LocationXml.InnerText = formState.Location.X.ToString()+","+formState.Location.Y.ToString();
                FormXml.AppendChild(LocationXml);

                XmlNode SizeXml = xmlDocument.CreateElement("Size");
                SizeXml.InnerText = formState.Size.Width.ToString() + "," + formState.Size.Height.ToString();
                FormXml.AppendChild(SizeXml);

                XmlNode WindowsStateXml = xmlDocument.CreateElement("WindowState");
                WindowsStateXml.InnerText = ((int)formState.WindowState).ToString();
                FormXml.AppendChild(WindowsStateXml);

                XmlNode VisibleXml = xmlDocument.CreateElement("Visible");
                VisibleXml.InnerText = formState.Visible.ToString();
                FormXml.AppendChild(VisibleXml);
            }
        }

        /// <summary>
        /// Сохранить настройки карт в Xml
        /// </summary>
        /// <param name="OptionsXml">Элемент Xml, в котором сохранить</param>
        /// <param name="xmlDocument">Документ Xml</param>
        public void SaveMaps(XmlNode OptionsXml, XmlDocument xmlDocument)
        {
            XmlNode mapsXml = xmlDocument.CreateElement("Maps");
            OptionsXml.AppendChild(mapsXml);

            // Each Map element holds its own Forms element, which LoadForms reads back from that
            // Map.
            foreach (MapOptions mapOptions in this.Maps)
            {
                XmlNode mapXml = xmlDocument.CreateElement("Map");
                ((XmlElement)mapXml).SetAttribute("name", mapOptions.MapName);
                XmlNode typesXml = xmlDocument.CreateElement("Types");
                string temp = "";
                // Each type is written as its integer followed by a comma, e.g. types 0 and 3 give
                // "0,3,".
                foreach (MarkerIconType mType in mapOptions.ObjectTypes)
                    temp=temp+Convert.ToInt32(mType)+",";
                typesXml.InnerText = temp;
                mapXml.AppendChild(typesXml);

                XmlNode zoomXml = xmlDocument.CreateElement("ZoomPercent");
                zoomXml.InnerText = mapOptions.ZoomPercent.ToString();
                mapXml.AppendChild(zoomXml);

                XmlNode locationXml = xmlDocument.CreateElement("Location");
                locationXml.InnerText = mapOptions.Location.X.ToString() + "," + mapOptions.Location.Y.ToString();
                mapXml.AppendChild(locationXml);

                XmlNode titlesVisXml = xmlDocument.CreateElement("ShowTitles");
                titlesVisXml.InnerText = mapOptions.ShowTitles.ToString();
                mapXml.AppendChild(titlesVisXml);

                // Настройки форм карты
                this.SaveForms(mapOptions.formStates,mapXml, xmlDocument);

                mapsXml.AppendChild(mapXml);
            }
        }

        /// <summary>
        /// Сохранить настройки маркеров в Xml
        /// </summary>
        /// <param name="OptionsXml">Элемент Xml, в котором сохранить</param>
        /// <param name="xmlDocument">Документ Xml</param>
        public void SaveMarkers(XmlNode OptionsXml, XmlDocument xmlDocument)
        {
            XmlNode markerOptionsXml = xmlDocument.CreateElement("MarkerOptions");
            OptionsXml.AppendChild(markerOptionsXml);

            XmlNode activeTypeColorsXml = xmlDocument.CreateElement("ActiveTypeColors");
            markerOptionsXml.AppendChild(activeTypeColorsXml);

            XmlNode visitedXml = xmlDocument.CreateElement("Visited");
            // For named colors such as Green, Color.Name gives the name, which GetColorFromString
            // reads back through Color.FromName.
            visitedXml.InnerText = markerOptions.activeTypeColors.Visited.Name;
            activeTypeColorsXml.AppendChild(visitedXml);


            XmlNode unvisitedXml = xmlDocument.CreateElement("Unvisited");
            unvisitedXml.InnerText = markerOptions.activeTypeColors.Unvisited.Name;
            activeTypeColorsXml.AppendChild(unvisitedXml);

            XmlNode activeXml = xmlDocument.CreateElement("Active");
            activeXml.InnerText = markerOptions.activeTypeColors.Active.Name;
            activeTypeColorsXml.AppendChild(activeXml);
        }

        /// <summary>
        /// Состояние формы
        /// </summary>
        public class FormState
        {
            /// <summary>
            /// Имя формы
            /// </summary>
            public string FormName;
            /// <summary>
            /// Расположение верхнего-левого угла формы
            /// </summary>
            public System.Drawing.Point Location;
            /// <summary>
            /// Размер формы
            /// </summary>
            public System.Drawing.Size Size;
            /// <summary>
            /// Видима ли форма
            /// </summary>
            public bool Visible;
            /// <summary>
            /// normalm maximized or minimized.
            /// </summary>
            public FormWindowState WindowState;
        }

        /// <summary>
        /// Настройки приложения
        /// </summary>
        public class AppOptions
        {
            /// <summary>
            /// Текущая выбранная карта
            /// </summary>
            public string ActiveMap;
            /// <summary>
            /// Список загруженных карт
            /// </summary>
            public string[] Maps;
        }

        /// <summary>
        /// Настройки карты
        /// </summary>
        public class MapOptions
        {
            /// <summary>
            /// Window states of forms tied to this map. They are read and written as a Forms
            /// element inside the Map element and applied by GetMapFormsOptions.
            /// </summary>
            public List<FormState> formStates;
            /// <summary>
            /// левый верхний угол видимой области
            /// </summary>
            public System.Drawing.Point Location;
            /// <summary>
            /// Имя карты
            /// </summary>
            public string MapName;
            /// <summary>
            /// показывать заголовки маркеров
            /// </summary>
            public bool ShowTitles;
            /// <summary>
            /// Факнтор масштабирования
            /// </summary>
            public int ZoomPercent;
            /// <summary>
            /// Типы маркеров для показа
            /// </summary>
            public List<MarkerIconType> ObjectTypes;
        }

        /// <summary>
        /// Настройки маркеров
        /// </summary>
        public class MarkerOptions
        {
            /// <summary>
            /// Цвета активного типа маркера
            /// </summary>
            public ActiveTypeColors activeTypeColors;
            /// <summary>
            /// Цвета активного типа маркера
            /// </summary>
            public struct ActiveTypeColors
            {
                /// <summary>
                /// посещенный
                /// </summary>
                public Color Visited;
                /// <summary>
                /// еще не посещенный
                /// </summary>
                public Color Unvisited;
                /// <summary>
                /// выделенный
                /// </summary>
                public Color Active;
            }
        }
    }
}
