/*
 * Shows a map image in the picture browser and paints a list of markers over it. A marker shows
 * only when its icon type is among the checked types and its state is among the active states.
 * FillObjects reads the markers through ObjectsReader, and SaveObjects passes them to
 * ObjectsWriter after an edit or a delete. ReDrawMap composes each frame into the cached NewImg
 * and hands it to the browser; many filter, zoom, selection and marker handlers end by calling it.
 * FillIconsList must run before FillObjects, because AddMarkerControl picks each marker's icon
 * from imglstIcons by its type number, and ReDrawMap does nothing until the marker list exists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace OblivionMap
{
	public partial class MapControl:UserControl
	{
		/// <summary>
		/// Invoked directly in mc_DoubleClick with the marker's MapGate as sender, so a handler
		/// must be attached before any marker is double-clicked.
		/// </summary>
		public EventHandler EventShowMap;

		/// <summary>
		/// Key for the image path, for the markers read and written, and for MapName in the
		/// options; the setter only assigns, so changing it reloads nothing.
		/// </summary>
		private String m_sObjectName = "";
		public String ObjectName
		{
			get
			{
				return m_sObjectName;
			}
			set
			{
				m_sObjectName = value;
			}
		}
		/// <summary>
		/// Cached frame that ReDrawMap paints markers onto; null means the next ReDrawMap clones a
		/// fresh copy of the browser's view.
		/// </summary>
		private Image NewImg;

		/// <summary>
		/// Kept in the track bar, whose range is 10 to 300; setting a new value fires
		/// trackBar1_ValueChanged, which zooms the browser and updates the label.
		/// </summary>
		public int ZoomPercent
		{
			get
			{
				return trackBar1.Value;
			}
			set
			{
				trackBar1.Value = value;
			}

		}
		
		public List<MarkerIconType> CheckedTypes
		{
			get
			{
				return m_checkedTypes;
			}
			set
			{
				// The setter keeps the list instance it is given, so later button toggles add to
				// and remove from that same list.
				m_checkedTypes = value;

				// Turned off so that MapControl_CheckedChanged only edits the list while the
				// buttons are synced; the refresh then runs once below.
				m_bIsNeedChangeVisibleByTypeCheck = false;
				foreach (ToolStripItem tsi in toolStrip1.Items)
				{
					ToolStripButton tsb = tsi as ToolStripButton;
					if (tsb != null && tsb.Tag!=null)
					{
						tsb.Checked = m_checkedTypes.IndexOf((MarkerIconType)tsb.Tag) > -1;
					}
				}
				m_bIsNeedChangeVisibleByTypeCheck = true;

				SetVisibleForObjects();
				searchControl1.UpdateData();
				ReDrawMap();
			}
		}

		
		public bool IsShowTitles
		{
			get
			{
				return tsbTitles.Checked;
			}
			set
			{
				// Only a real change reaches tsbTitles_CheckedChanged, which sets the caption flag
				// on every marker and redraws.
				if (tsbTitles.Checked != value)
				{
					tsbTitles.Checked = value;
				}
			}
		}
		
		/// <summary>
		/// False while buttons are changed in bulk, so each toggle edits m_checkedTypes without
		/// refreshing the map.
		/// </summary>
		private bool m_bIsNeedChangeVisibleByTypeCheck=true;
		/// <summary>
		/// Icon types whose markers may show; a marker also needs its state in m_activeTypes.
		/// </summary>
		private List<MarkerIconType> m_checkedTypes=new List<MarkerIconType>();


		/// <summary>
		/// Last options applied through the setter; the getter builds new options from the live
		/// state instead.
		/// </summary>
		private OblivionMap.Options.MapOptions m_MapOptions;

		public OblivionMap.Options.MapOptions MapOptions
		{
			get
			{
				// Snapshot of the name, scroll offset, checked types, titles flag and zoom, with
				// an empty formStates list.
				OblivionMap.Options.MapOptions options= new OblivionMap.Options.MapOptions();
				options.MapName = ObjectName;
				options.formStates = new List<OblivionMap.Options.FormState>();
				options.Location = this.pictureBrowserControl1.AutoScrollPosition;
				options.ObjectTypes = this.CheckedTypes;
				options.ShowTitles = this.IsShowTitles;
				options.ZoomPercent = this.ZoomPercent;
				return options;
			}
			set
			{
				m_MapOptions = value;
				this.IsShowTitles = m_MapOptions.ShowTitles;
				this.CheckedTypes = m_MapOptions.ObjectTypes;

				// The scroll is restored after the zoom, so the position is applied at the
				// restored zoom.
				this.ZoomPercent = m_MapOptions.ZoomPercent;
				// Location holds the negative offsets that AutoScrollPosition reads; the setter
				// takes positive ones.
				this.pictureBrowserControl1.AutoScrollPosition = new Point(-m_MapOptions.Location.X, -m_MapOptions.Location.Y);
			}
		}

		/// <summary>
		/// The setter replaces the list without subscribing to its markers or updating the search
		/// panel.
		/// </summary>
		public List<MarkerControl> Objects
		{
			get
			{
				return m_MarkerControls;
			}
			set
			{
				m_MarkerControls = value;
			}
		}
		
		/// <summary>
		/// Last mouse-down on the browser; the context menu, new-marker placement and double-click
		/// use its Location.
		/// </summary>
		public MouseEventArgs m_MouseEventArgs;

		private MarkerControl m_CurrentMarkerControl;

		private MarkerControl CurrentMarkerControl
		{
			get
			{
				return m_CurrentMarkerControl;
			}
			set
			{


				// The old marker is unselected only when a new one replaces it, so setting null
				// leaves it as it was. The edit and photo panels get the new value even when it is
				// null. Only a non-null marker is selected and redrawn.
				if (m_CurrentMarkerControl != value)
				{
					if (m_CurrentMarkerControl != null && value!=null)
					{
						m_CurrentMarkerControl.UnSelectThis();
					}
					m_CurrentMarkerControl = value;

					markerEditControl1.MarkerControl = m_CurrentMarkerControl;
					this.markerPhotosControl1.MarkerControl = this.m_CurrentMarkerControl;
					pictureBrowserControl1.VisibleImage = NewImg;
					if (value == null) return;
					m_CurrentMarkerControl.SelectThis();
					ReDrawMap();
				}
			}
		}

		#region OldEvents

		private void pictureBrowserControl1_MouseDown(object sender, MouseEventArgs e)
		{
			m_MouseEventArgs = e;
		}
		/// <summary>
		/// Over the current marker, the map's menu is cancelled and the marker's own menu opens at
		/// its corner; elsewhere the map's add-marker menu opens.
		/// </summary>
		private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
		{
			if (CurrentMarkerControl == null) return;
			if (CurrentMarkerControl.IsPointInThis(m_MouseEventArgs.Location))
			{
				e.Cancel = true;
				CurrentMarkerControl.contextMenuStrip1.Show(CurrentMarkerControl, new Point(0, 0));
			}
		}

		#endregion

		#region EventHandlers

		/// <summary>
		/// A null list counts as nothing checked.
		/// </summary>
		private bool IsTypeChecked(MarkerIconType ObjType)
		{
			if (m_checkedTypes == null)
			{
				return false;
			}
			return m_checkedTypes.IndexOf(ObjType) > -1;
		}
		
		/// <summary>
		/// Init fills it with all three states, matching the three state buttons that start
		/// checked.
		/// </summary>
		List<MarkerActiveType> m_activeTypes=new List<MarkerActiveType>();
		private bool IsTypeActive(MarkerActiveType ActiveType)
		{
			if (m_activeTypes == null) return false; else
			return m_activeTypes.Contains(ActiveType);
		}

		/// <summary>
		/// Both filters must pass for a marker to show.
		/// </summary>
		private bool IsMapObjectCanVisibled(MarkerControl mapObject)
		{
			return IsTypeChecked(mapObject.ObjectType) && IsTypeActive(mapObject.ActiveType);
		}

		/// <summary>
		/// Shared by the icon-type buttons made in FillIconsList, whose Tag holds the type number.
		/// Adding only when absent keeps each type in the list once.
		/// </summary>
		private void MapControl_CheckedChanged(object sender, EventArgs e)
		{
			if (((ToolStripButton)sender).Checked) // Показать элемент
			{
				if (!m_checkedTypes.Contains((MarkerIconType)((ToolStripButton)sender).Tag))
				{
					m_checkedTypes.Add((MarkerIconType)((ToolStripButton)sender).Tag);
				}
			}
			else // Спрятать
			{
				m_checkedTypes.Remove((MarkerIconType)((ToolStripButton)sender).Tag);
			}
			if (m_bIsNeedChangeVisibleByTypeCheck)
			{
				SetVisibleForObjects();
				searchControl1.UpdateData();
				ReDrawMap();
			}
		}

		private void DockPanelVisibleChanged(bool IsVisible)
		{
		}
		
	

		private void pictureBrowserControl1_MouseClick(object sender, MouseEventArgs e)
		{
			// A click on empty map leaves the selection unchanged.
			MarkerControl mapObj = GetMarkerControlByPoint(e.Location);
			if (mapObj == null) return;
			CurrentMarkerControl = mapObj;
		}

		private MarkerControl GetMarkerControlByPoint(Point pt)
		{
			foreach (MarkerControl mc in m_MarkerControls)
			{
				// The first marker in list order that is shown and contains the point wins.
				if (IsMapObjectCanVisibled(mc) && mc.IsPointInThis(pt))
				{
					return mc;
				}
			}
			return null;
		}

		/// <summary>
		/// The search panel calls this with the chosen marker as sender. The marker is made
		/// current, then scrolled toward the middle of the view.
		/// </summary>
		private void ChangeFocusedMarkerControl(object sender, EventArgs e)
		{
			MarkerControl mapObj = sender as MarkerControl;
			if (mapObj != null)
			{
				foreach (MarkerControl mc in m_MarkerControls)
				{
					if ( mc == mapObj )
					{
						CurrentMarkerControl = mc;
						// The marker's pixel position is AutoScrollMinSize times its fraction,
						// less half the view, clamped at 0, so the marker lands in the middle of
						// the view. For example, 4000 * 0.5 - 600 / 2 gives a horizontal scroll of 1700.
						this.pictureBrowserControl1.HorizontalScroll.Value = Math.Max((Int32)(this.pictureBrowserControl1.AutoScrollMinSize.Width * mc.XPercent - this.pictureBrowserControl1.VisibleAreaSize.Width / 2),0);
						this.pictureBrowserControl1.VerticalScroll.Value = Math.Max((Int32)(this.pictureBrowserControl1.AutoScrollMinSize.Height * mc.YPercent - this.pictureBrowserControl1.VisibleAreaSize.Height / 2),0);
						// Re-applies the current position through AutoScrollPosition, one pixel up
						// and left of it, after the bars were set directly.
						this.pictureBrowserControl1.AutoScrollPosition = new Point(- this.pictureBrowserControl1.AutoScrollPosition.X-1, - this.pictureBrowserControl1.AutoScrollPosition.Y-1);
						break;
					}
				}
			}
			ReDrawMap();
		}

		void pictureBrowserControl1_VisibleImageChanged(object sender, EventArgs e)
		{
			NewImg = null;
			ReDrawMap();
		}

		void pictureBrowserControl1_ZoomPercentChanged(object sender, EventArgs e)
		{
			// A differing value fires trackBar1_ValueChanged, which sets the same percent back on
			// the browser.
			ZoomPercent = this.pictureBrowserControl1.ZoomPercent;
		}

		void littleMap_DoBigMapAutoScrollTo(object sender, EventArgs e)
		{
			// The mini-map sends an object array: its own size, then the clicked point in its
			// coordinates. The point is scaled to the zoomed image and moved back by half the
			// browser size. For example, (50, 40) on a 200×160 mini-map, with a 4000×3200 image
			// and a 600×400 browser, gives (1000 - 300, 800 - 200) = (700, 600).
			object[] val = (object[])sender;
			Size s = (Size)val[0];
			Point p = (Point)val[1];
			
			Point p2 = new Point( (p.X * this.pictureBrowserControl1.CurrentImageSize.Width) / s.Width - this.pictureBrowserControl1.Width / 2,(p.Y * this.pictureBrowserControl1.CurrentImageSize.Height) / s.Height - this.pictureBrowserControl1.Height / 2);
			this.pictureBrowserControl1.AutoScrollPosition = p2;
			// Invoking ScrollChanged runs its handlers, including
			// pictureBrowserControl1_ScrollChanged, which moves the mini-map rectangle.
			this.pictureBrowserControl1.ScrollChanged(null, EventArgs.Empty);
		}

		private void markerEditControl1_ObjectChanged(object sender, EventArgs e)
		{
			// Each edit in the marker panel passes the whole list to ObjectsWriter.
			SaveObjects();
		}

		#endregion

		// ------------ Свои -------------

		void mc_ObjectTypeChanged(object sender, EventArgs e)
		{
			MarkerControl mc = (MarkerControl)sender;
			// Both the icon-type and the state filters apply, as in SetVisibleForObjects.
			mc.MarkerVisible = IsMapObjectCanVisibled(mc);
			// Assigns the same list to the search panel again after the type change.
			searchControl1.MarkerControls = m_MarkerControls;
			ReDrawMap();
		}

		void mc_ObjectLocationChanged(object sender, EventArgs e)
		{
			ReDrawMap();
		}

		private void mc_ObjectDelete(object sender, EventArgs e)
		{
			// The panels and the selection are cleared before removal, so they no longer point at
			// the marker.
			markerEditControl1.ClearData();
			CurrentMarkerControl = null;
			// The sender must be in the list; otherwise IndexOf gives -1 and RemoveAt throws.
			m_MarkerControls.RemoveAt(m_MarkerControls.IndexOf((MarkerControl)sender));
			searchControl1.MarkerControls = m_MarkerControls;
			
			NewImg =null;
			ReDrawMap();
			
			SaveObjects();
		}

		void mc_DoubleClick(object sender, EventArgs e)
		{
			MarkerControl mc = (MarkerControl)sender;
			// Only a MapGate whose data file exists opens its map.
			if (File.Exists(MarkersReaders.ObjectsReader.DataPath(mc.MapGate)))
			{
				EventShowMap(mc.MapGate, EventArgs.Empty);
			}
		}

		/// <summary>
		/// All markers of this map, in draw and hit-test order; null until FillObjects runs.
		/// </summary>
		private List<MarkerControl> m_MarkerControls;

		void markerEditControl1_ObjectChangedNeedRepaint(object sender, EventArgs e)
		{
			ReDrawMap();
		}

		/// <summary>
		/// Skips hidden markers and draws them in list order, so later markers cover earlier ones.
		/// </summary>
		public void ReDrawMap()
		{
			if (m_MarkerControls == null) return;
			Graphics gr;
			try
			{
				// The first call clones the visible view. Later calls paint the view back over the
				// cached copy, wiping markers drawn before. VisibleImageChanged nulls NewImg so a
				// new view is cloned fresh. Each read of VisibleImage makes a new bitmap, released
				// once used.
				using (Image visibleImage = pictureBrowserControl1.VisibleImage)
				{
					if (NewImg == null)
					{
						NewImg = (Image)visibleImage.Clone();
					}
					else
					{
						using (Graphics newImgGr = Graphics.FromImage(NewImg)) newImgGr.DrawImage(visibleImage, 0, 0);
					}
				}
				gr = Graphics.FromImage(NewImg);
			}
			catch
			{
				// Any failure while getting, cloning or painting the view is rethrown as one
				// exception with a map-format message.
				throw new Exception("Неверный формат файла карты");
			}
			foreach (MarkerControl mc in m_MarkerControls)
			{
				// The current marker is drawn after the loop so it lands above the rest.
				if (!mc.MarkerVisible || mc == CurrentMarkerControl) continue;

				mc.DrawObjectControl(gr, pictureBrowserControl1.CurrentImageSize, pictureBrowserControl1.srcRect, pictureBrowserControl1.ZoomPercent);
			}
			if (CurrentMarkerControl != null && CurrentMarkerControl.MarkerVisible)
			{
				CurrentMarkerControl.DrawObjectControl(gr, pictureBrowserControl1.CurrentImageSize, pictureBrowserControl1.srcRect, pictureBrowserControl1.ZoomPercent);
			}
			gr.Dispose();
			pictureBrowserControl1.VisibleImage = NewImg;
		}

		private void pictureBrowserControl1_ScrollChanged(object sender, EventArgs e)
		{
			// Moves the mini-map's view rectangle to match the browser's size, image size and
			// scroll.
			littleMapControl1.DrawRectangle(this.pictureBrowserControl1.Size, this.pictureBrowserControl1.CurrentImageSize, this.pictureBrowserControl1.AutoScrollPosition);
		}

		/// <summary>
		/// 0 unchecks, 1 checks and 2 inverts every icon-type button; any other value changes
		/// nothing but still refreshes. Each toggle edits m_checkedTypes through
		/// MapControl_CheckedChanged, and one refresh follows at the end.
		/// </summary>
		private void ChangeCheckObjectTypes(int CheckType)
		{
			m_bIsNeedChangeVisibleByTypeCheck = false;
			foreach (ToolStripItem tsi in toolStrip1.Items)
			{
				ToolStripButton tsb = tsi as ToolStripButton;
				// State buttons have no Tag and are left as they are.
				if (tsb != null && tsb.Tag != null)
				{
					switch (CheckType)
					{
						case 0:
							tsb.Checked = false;
							break;
						case 1:
							tsb.Checked = true;
							break;
						case 2:
							tsb.Checked = !tsb.Checked;
							break;
					}
				}
			}
			SetVisibleForObjects();
			searchControl1.UpdateData();
			ReDrawMap();
			m_bIsNeedChangeVisibleByTypeCheck = true;
		}

		/// <summary>
		/// ReDrawMap and hit-testing read MarkerVisible, so this must run after any filter change.
		/// </summary>
		private void SetVisibleForObjects()
		{
			foreach (MarkerControl mc in m_MarkerControls)
			{
				mc.MarkerVisible = IsMapObjectCanVisibled(mc);
			}
		}

		private void ShowTitles(bool IsShow)
		{
			foreach (MarkerControl mc in m_MarkerControls)
			{
				mc.ShowCaption = IsShow;
			}
			ReDrawMap();
		}

		private void LoadMapImage()
		{
			String sMapFile = MarkersReaders.ObjectsReader.ImagePath(ObjectName);
			// The same loaded image feeds both the browser and the mini-map.
			if (!File.Exists(sMapFile)) throw new Exception("Файл карты не найден");
			pictureBrowserControl1.OriginalImage = Image.FromFile(sMapFile);
			
			this.littleMapControl1.Bigmap = this.pictureBrowserControl1.OriginalImage;

		}
		
		/// <summary>
		/// Runs from the parameterless constructor right after InitializeComponent, before any map
		/// is loaded, and connects the child panels' callbacks to this control.
		/// </summary>
		private void Init()
		{
			dockPanel1.DockVisibleChanged += new CaldeLor.DelegateVisibleChanged(this.DockPanelVisibleChanged);
			littleMapControl1.DoBigMapAutoScrollTo += new EventHandler(littleMap_DoBigMapAutoScrollTo);
			markerEditControl1.ObjectChanged += new EventHandler(markerEditControl1_ObjectChanged);
			markerEditControl1.MarkerControl = this.CurrentMarkerControl;
			// Assigned with = rather than +=, so any handler set there before is replaced; the
			// same holds for EventCheckedObjectTypeChanged below.
			markerEditControl1.ObjectChangedNeedRepaint = new EventHandler(markerEditControl1_ObjectChangedNeedRepaint);

			// в searchControl1 переопределяем обработчки события изменения выбранной строки
			searchControl1.DoChangeMarkerControl += new EventHandler(this.ChangeFocusedMarkerControl);
			markerTypesFilterControl1.EventCheckedObjectTypeChanged = new EventHandler(this.CheckedTypesChanged);

			this.pictureBrowserControl1.VisibleImageChanged += new EventHandler(this.pictureBrowserControl1_VisibleImageChanged);
			this.pictureBrowserControl1.ZoomPercentChanged += new EventHandler(this.pictureBrowserControl1_ZoomPercentChanged);
			this.pictureBrowserControl1.ScrollChanged += new EventHandler(this.pictureBrowserControl1_ScrollChanged);
			// Инициализируем типы объектов
			m_activeTypes = new List<MarkerActiveType>();
			m_activeTypes.Add(MarkerActiveType.Unvisited);
			m_activeTypes.Add(MarkerActiveType.Visited);
			m_activeTypes.Add(MarkerActiveType.Active);

		}

		/// <summary>
		/// Adds one checkable button per icon after the fixed state buttons. Tag is the image's
		/// index and is cast to MarkerIconType, so the icon order must follow that enum; the third
		/// image gets Tag 2 and stands for (MarkerIconType)2.
		/// </summary>
		private void FillIconsList(ImageList IconsList)
		{
			imglstIcons = IconsList;
			searchControl1.IconsList = imglstIcons;
			markerTypesFilterControl1.IconsList = imglstIcons;
			markerTypesFilterControl1.FillObjectTypesList();
			int k = 0;
			foreach (Image im in imglstIcons.Images)
			{
				toolStrip1.Items.Add(im);
				ToolStripButton tsb = (ToolStripButton)toolStrip1.Items[toolStrip1.Items.Count - 1];
				tsb.CheckOnClick = true;
				tsb.Tag = k;
				tsb.CheckedChanged += new EventHandler(MapControl_CheckedChanged);
				tsb.ToolTipText = MarkerControl.GetMarkerIconTypeRusDescription((MarkerIconType)k);
				k++;
			}
		}

		private void FillObjects()
		{
			m_MarkerControls = new List<MarkerControl>();
			// Markers are read for the current image size, so the map image has to be loaded
			// first.
			MarkersReaders.ObjectsReader MapObjReader = new MarkersReaders.ObjectsReader(ObjectName, pictureBrowserControl1.CurrentImageSize);
			foreach (MarkerControl mc in MapObjReader.MarkerControls)
			{
				AddMarkerControl(mc);
			}
			searchControl1.MarkerControls = m_MarkerControls;
		}

		/// <summary>
		/// Attaches the marker with the icon at its type's index and subscribes to its events.
		/// Visibility and captions are left for the caller to set.
		/// </summary>
		private MarkerControl AddMarkerControl(MarkerControl Marker)
		{
			Marker.ToMapControl(this, imglstIcons.Images[(int)Marker.ObjectType]);

			Marker.ObjectDelete += new EventHandler(mc_ObjectDelete);
			Marker.EventDoubleClick += new EventHandler(mc_DoubleClick);
			Marker.ObjectLocationChanged += new EventHandler(mc_ObjectLocationChanged);
			Marker.ObjectTypeChanged += new EventHandler(mc_ObjectTypeChanged);

			m_MarkerControls.Add(Marker);
			return Marker;
		}

		#region Context Menu Strip

		private void AddNewMarkerControl()
		{
			MarkerControl mc = new MarkerControl();
			// The offset of srcRect is multiplied by ZoomPercent / 100 and added to the last
			// mouse-down point, then divided by the zoomed image size. For example, X 100,
			// srcRect.X 500, zoom 200 and width 4000 give (100 + 1000) / 4000 = 0.275.
			mc.XPercent = (m_MouseEventArgs.Location.X + (double)pictureBrowserControl1.srcRect.X * ZoomPercent / 100) / pictureBrowserControl1.CurrentImageSize.Width;
			mc.YPercent = (m_MouseEventArgs.Location.Y + (double)pictureBrowserControl1.srcRect.Y * ZoomPercent / 100) / pictureBrowserControl1.CurrentImageSize.Height;
			
			mc.ObjectType=MarkerIconType.UserMark;
			MarkerControl newMarkerControl=AddMarkerControl(mc);
			newMarkerControl.ShowCaption = IsShowTitles;
			// If user marks are filtered out, the new marker is added hidden.
			newMarkerControl.MarkerVisible = IsMapObjectCanVisibled(newMarkerControl);
			ReDrawMap();
			CurrentMarkerControl = newMarkerControl;
			searchControl1.UpdateData();
		}
		#endregion

		void tsbTitles_CheckedChanged(object sender, EventArgs e)
		{
			ShowTitles(tsbTitles.Checked);
		}

		private void выбратьВсеToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ChangeCheckObjectTypes(1);
		}

		private void снятьВыборСоВсехToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ChangeCheckObjectTypes(0);
		}

		private void инвертироватьВыборToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ChangeCheckObjectTypes(2);
		}

		#region ToolStrip1
		private void tsbAvtive_Click(object sender, EventArgs e)
		{
			// Runs after CheckOnClick has toggled the button, so Checked is already the new state.
			if (m_activeTypes == null) m_activeTypes = new List<MarkerActiveType>();
			// tsbAvtive maps to Active, tsbVisited to Visited and tsbUnVisited to
			// Unvisited.
			if (tsbAvtive.Checked)
			{
				if (!m_activeTypes.Contains(MarkerActiveType.Active)) m_activeTypes.Add(MarkerActiveType.Active);
			}
			else
			{
				if (m_activeTypes.Contains(MarkerActiveType.Active)) m_activeTypes.Remove(MarkerActiveType.Active);
			}
			SetVisibleForObjects();
			ReDrawMap();
		}

		private void tsbVisited_Click(object sender, EventArgs e)
		{
			if (m_activeTypes == null) m_activeTypes = new List<MarkerActiveType>();
			if (tsbVisited.Checked)
			{
				if (!m_activeTypes.Contains(MarkerActiveType.Visited)) m_activeTypes.Add(MarkerActiveType.Visited);
			}
			else
			{
				if (m_activeTypes.Contains(MarkerActiveType.Visited)) m_activeTypes.Remove(MarkerActiveType.Visited);
			}
			SetVisibleForObjects();
			ReDrawMap();
		}

		private void tsbUnVisited_Click(object sender, EventArgs e)
		{
			if (m_activeTypes == null) m_activeTypes = new List<MarkerActiveType>();
			if (tsbUnVisited.Checked)
			{
				if (!m_activeTypes.Contains(MarkerActiveType.Unvisited)) m_activeTypes.Add(MarkerActiveType.Unvisited);
			}
			else
			{
				if (m_activeTypes.Contains(MarkerActiveType.Unvisited)) m_activeTypes.Remove(MarkerActiveType.Unvisited);
			}
			SetVisibleForObjects();
			ReDrawMap();
		}
		#endregion

		private void tsbTitles_Click(object sender, EventArgs e)
		{

		}

		private void tbSaveToFile_Click(object sender, EventArgs e)
		{
			// The dialog's filter and default extension give a .png file.
			if (saveFileDialog1.ShowDialog() == DialogResult.OK)
			{
				SaveMapImage(saveFileDialog1.FileName);
			}
		}

		/// <summary>
		/// Writes the view as drawn, with its markers, to a PNG file.
		/// </summary>
		public void SaveMapImage(string FileName)
		{
			// A fresh clone, so the image has the view's current size.
			NewImg = null;
			ReDrawMap();
			NewImg.Save(FileName, System.Drawing.Imaging.ImageFormat.Png);
		}

		private void toolStripButton2_Click(object sender, EventArgs e)
		{

		}

		private void trackBar1_ValueChanged(object sender, EventArgs e)
		{
			// Runs for every zoom change, including ones made through ZoomPercent.
			ChangeSize(trackBar1.Value);
			toolTip1.SetToolTip(trackBar1, trackBar1.Value.ToString() + "%");
			lblPercent.Text = trackBar1.Value.ToString() + "%";
		}
		
		public void ChangeSize(int NewPercent)
		{
			pictureBrowserControl1.ZoomPercent = NewPercent;
			// The current marker's Location is its fraction times the new image size; 0.25 of a
			// 4000-pixel width gives X 1000.
			if (CurrentMarkerControl != null)
			{
				m_CurrentMarkerControl.Location = new Point(
					(int)(pictureBrowserControl1.CurrentImageSize.Width * m_CurrentMarkerControl.XPercent),
					(int)(pictureBrowserControl1.CurrentImageSize.Height * m_CurrentMarkerControl.YPercent));
			}
		}

		/// <summary>
		/// The type filter panel sends its checked list as sender; assigning it runs the whole
		/// CheckedTypes setter.
		/// </summary>
		public void CheckedTypesChanged(Object sender, EventArgs e)
		{
			CheckedTypes = (List<MarkerIconType>)sender;
		}

		/// <summary>
		/// Every marker is passed, hidden ones too; constructing the writer is the whole call.
		/// </summary>
		public void SaveObjects()
		{
			new MarkersWriters.ObjectsWriter(ObjectName, m_MarkerControls);
		}

		private void cmbbxObjects_SelectedIndexChanged(object sender, EventArgs e)
		{

		}

		private void toolStripMenuItem1_Click(object sender, EventArgs e)
		{
			// Places the marker at the last mouse-down, which is where the context menu was
			// opened.
			AddNewMarkerControl();
		}

		private void pictureBrowserControl1_DoubleClick(object sender, EventArgs e)
		{
			if (CurrentMarkerControl == null) return;
			// Only a double-click over the current marker takes the same path as the marker's own
			// double-click.
			if (CurrentMarkerControl.IsPointInThis(m_MouseEventArgs.Location))
			{
				mc_DoubleClick(CurrentMarkerControl, EventArgs.Empty);
			}
		}
	}
}
