using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace OblivionMap
{
    public partial class MapControl:UserControl
    {
        private IContainer components = null;
        
        public MapControl()
        {
            InitializeComponent();
            Init();
        }

        public MapControl(String ObjectName, ImageList IconsList):this()
        {
            this.Visible = false;
            m_sObjectName = ObjectName;
            
            FillIconsList(IconsList);
            
            LoadMapImage();
            FillObjects();
            // Starts with the types the type list checks (all); saved map options replace them.
            CheckedTypes = markerTypesFilterControl1.CheckedTypes;
            ReDrawMap();
            this.Visible = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MapControl));
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.trackBar1 = new System.Windows.Forms.TrackBar();
            this.cntxmnObjectTypes = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.выбратьВсеToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.снятьВыборСоВсехToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.инвертироватьВыборToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.tbMarker = new System.Windows.Forms.ToolStripButton();
            this.tsbTitles = new System.Windows.Forms.ToolStripButton();
            this.tbLittleMap = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tbSaveToFile = new System.Windows.Forms.ToolStripButton();
            this.lblPercent = new System.Windows.Forms.Label();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsbAvtive = new System.Windows.Forms.ToolStripButton();
            this.tsbVisited = new System.Windows.Forms.ToolStripButton();
            this.tsbUnVisited = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.pictureBrowserControl1 = new CaldeLor.PictureBrowserControl();
            this.dockPanel1 = new CaldeLor.DockPanelControl();
            this.dockTextPanel1 = new CaldeLor.DockTextPanelControl();
            this.dtpObjectTypes = new CaldeLor.DockTextPanelControl();
            this.markerTypesFilterControl1 = new OblivionMap.MarkerTypesFilterControl();
            this.searchControl1 = new OblivionMap.SearchMarkerControl();
            this.dockTextPanelControl1 = new CaldeLor.DockTextPanelControl();
            this.markerPhotosControl1 = new OblivionMap.MarkerPhotosControl();
            this.dtpEditMarker = new CaldeLor.DockTextPanelControl();
            this.markerEditControl1 = new OblivionMap.MarkerEditControl();
            this.dtpLittleMap = new CaldeLor.DockTextPanelControl();
            this.littleMapControl1 = new OblivionMap.LittleMapControl();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
            this.cntxmnObjectTypes.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.dockPanel1.MainPanel.SuspendLayout();
            this.dockPanel1.SuspendLayout();
            this.dockTextPanel1.MainPanel.SuspendLayout();
            this.dockTextPanel1.SuspendLayout();
            this.dtpObjectTypes.MainPanel.SuspendLayout();
            this.dtpObjectTypes.SuspendLayout();
            this.dockTextPanelControl1.MainPanel.SuspendLayout();
            this.dockTextPanelControl1.SuspendLayout();
            this.dtpEditMarker.MainPanel.SuspendLayout();
            this.dtpEditMarker.SuspendLayout();
            this.dtpLittleMap.MainPanel.SuspendLayout();
            this.dtpLittleMap.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
            this.toolStripMenuItem1});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(169, 26);
            this.contextMenuStrip1.Opening += new CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(168, 22);
            this.toolStripMenuItem1.Text = "Добавить метку";
            this.toolStripMenuItem1.Click += new EventHandler(this.toolStripMenuItem1_Click);
            // 
            // trackBar1
            // 
            this.trackBar1.AutoSize = false;
            this.trackBar1.Dock = DockStyle.Bottom;
            this.trackBar1.LargeChange = 10;
            this.trackBar1.Location = new System.Drawing.Point(24, 514);
            this.trackBar1.Margin = new Padding(0);
            this.trackBar1.Maximum = 300;
            this.trackBar1.Minimum = 10;
            this.trackBar1.Name = "trackBar1";
            this.trackBar1.Size = new System.Drawing.Size(623, 40);
            this.trackBar1.SmallChange = 10;
            this.trackBar1.TabIndex = 10;
            this.trackBar1.TickFrequency = 10;
            this.trackBar1.Value = 100;
            this.trackBar1.ValueChanged += new EventHandler(this.trackBar1_ValueChanged);
            // 
            // cntxmnObjectTypes
            // 
            this.cntxmnObjectTypes.Items.AddRange(new ToolStripItem[] {
            this.выбратьВсеToolStripMenuItem,
            this.снятьВыборСоВсехToolStripMenuItem,
            this.инвертироватьВыборToolStripMenuItem});
            this.cntxmnObjectTypes.Name = "cntxmnObjectTypes";
            this.cntxmnObjectTypes.Size = new System.Drawing.Size(200, 70);
            // 
            // выбратьВсеToolStripMenuItem
            // 
            this.выбратьВсеToolStripMenuItem.Name = "выбратьВсеToolStripMenuItem";
            this.выбратьВсеToolStripMenuItem.Size = new System.Drawing.Size(199, 22);
            this.выбратьВсеToolStripMenuItem.Text = "Выбрать все";
            this.выбратьВсеToolStripMenuItem.Click += new EventHandler(this.выбратьВсеToolStripMenuItem_Click);
            // 
            // снятьВыборСоВсехToolStripMenuItem
            // 
            this.снятьВыборСоВсехToolStripMenuItem.Name = "снятьВыборСоВсехToolStripMenuItem";
            this.снятьВыборСоВсехToolStripMenuItem.Size = new System.Drawing.Size(199, 22);
            this.снятьВыборСоВсехToolStripMenuItem.Text = "Снять выбор со всех";
            this.снятьВыборСоВсехToolStripMenuItem.Click += new EventHandler(this.снятьВыборСоВсехToolStripMenuItem_Click);
            // 
            // инвертироватьВыборToolStripMenuItem
            // 
            this.инвертироватьВыборToolStripMenuItem.Name = "инвертироватьВыборToolStripMenuItem";
            this.инвертироватьВыборToolStripMenuItem.Size = new System.Drawing.Size(199, 22);
            this.инвертироватьВыборToolStripMenuItem.Text = "Инвертировать выбор";
            this.инвертироватьВыборToolStripMenuItem.Click += new EventHandler(this.инвертироватьВыборToolStripMenuItem_Click);
            // 
            // toolStrip2
            // 
            this.toolStrip2.Dock = DockStyle.Left;
            this.toolStrip2.Items.AddRange(new ToolStripItem[] {
            this.tbMarker,
            this.tsbTitles,
            this.tbLittleMap,
            this.toolStripSeparator1,
            this.tbSaveToFile});
            this.toolStrip2.Location = new System.Drawing.Point(0, 25);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(24, 529);
            this.toolStrip2.TabIndex = 15;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // tbMarker
            // 
            this.tbMarker.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tbMarker.ImageTransparentColor = Color.Magenta;
            this.tbMarker.Name = "tbMarker";
            this.tbMarker.Size = new System.Drawing.Size(21, 4);
            this.tbMarker.Text = "Информация маркера";
            this.tbMarker.CheckOnClick = true;
            this.tbMarker.Visible = false;
            // 
            // tsbTitles
            // 
            this.tsbTitles.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbTitles.CheckOnClick = true;
            this.tsbTitles.CheckState = CheckState.Checked;
            this.tsbTitles.Checked = true;
            this.tsbTitles.Image = ((System.Drawing.Image)(resources.GetObject("tsbTitles.Image")));
            this.tsbTitles.ImageTransparentColor = Color.Magenta;
            this.tsbTitles.Name = "tsbTitles";
            this.tsbTitles.Size = new System.Drawing.Size(21, 20);
            this.tsbTitles.Text = "toolStripButton1";
            this.tsbTitles.ToolTipText = "Названия мест на карте";
            this.tsbTitles.CheckedChanged += new EventHandler(this.tsbTitles_CheckedChanged);
            this.tsbTitles.Click += new EventHandler(this.tsbTitles_Click);
            // 
            // tbLittleMap
            // 
            this.tbLittleMap.CheckOnClick = true;
            this.tbLittleMap.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tbLittleMap.ImageTransparentColor = Color.Magenta;
            this.tbLittleMap.Name = "tbLittleMap";
            this.tbLittleMap.Size = new System.Drawing.Size(21, 4);
            this.tbLittleMap.Text = "toolStripButton2";
            this.tbLittleMap.ToolTipText = "Мини-карта";
            this.tbLittleMap.Visible = false;
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(21, 6);
            // 
            // tbSaveToFile
            // 
            this.tbSaveToFile.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tbSaveToFile.Image = ((System.Drawing.Image)(resources.GetObject("tbSaveToFile.Image")));
            this.tbSaveToFile.ImageTransparentColor = Color.Magenta;
            this.tbSaveToFile.Name = "tbSaveToFile";
            this.tbSaveToFile.Size = new System.Drawing.Size(21, 20);
            this.tbSaveToFile.Text = "Сохранить карту";
            this.tbSaveToFile.Click += new EventHandler(this.tbSaveToFile_Click);
            // 
            // lblPercent
            // 
            this.lblPercent.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.lblPercent.Location = new System.Drawing.Point(24, 541);
            this.lblPercent.Name = "lblPercent";
            this.lblPercent.Size = new System.Drawing.Size(600, 13);
            this.lblPercent.TabIndex = 16;
            this.lblPercent.Text = "100%";
            this.lblPercent.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "png";
            this.saveFileDialog1.Filter = "Изображение PNG (*.png)|*.png";
            // 
            // toolStrip1
            // 
            this.toolStrip1.ContextMenuStrip = this.cntxmnObjectTypes;
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
            this.tsbAvtive,
            this.tsbVisited,
            this.tsbUnVisited,
            this.toolStripSeparator2});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(867, 25);
            this.toolStrip1.TabIndex = 19;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tsbAvtive
            // 
            this.tsbAvtive.Checked = true;
            this.tsbAvtive.CheckOnClick = true;
            this.tsbAvtive.CheckState = CheckState.Checked;
            this.tsbAvtive.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.tsbAvtive.Image = ((System.Drawing.Image)(resources.GetObject("tsbAvtive.Image")));
            this.tsbAvtive.ImageTransparentColor = Color.Magenta;
            this.tsbAvtive.Name = "tsbAvtive";
            this.tsbAvtive.Size = new System.Drawing.Size(62, 22);
            this.tsbAvtive.Text = "Активные";
            this.tsbAvtive.Click += new EventHandler(this.tsbAvtive_Click);
            // 
            // tsbVisited
            // 
            this.tsbVisited.Checked = true;
            this.tsbVisited.CheckOnClick = true;
            this.tsbVisited.CheckState = CheckState.Checked;
            this.tsbVisited.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.tsbVisited.Image = ((System.Drawing.Image)(resources.GetObject("tsbVisited.Image")));
            this.tsbVisited.ImageTransparentColor = Color.Magenta;
            this.tsbVisited.Name = "tsbVisited";
            this.tsbVisited.Size = new System.Drawing.Size(76, 22);
            this.tsbVisited.Text = "Посещенные";
            this.tsbVisited.Click += new EventHandler(this.tsbVisited_Click);
            // 
            // tsbUnVisited
            // 
            this.tsbUnVisited.Checked = true;
            this.tsbUnVisited.CheckOnClick = true;
            this.tsbUnVisited.CheckState = CheckState.Checked;
            this.tsbUnVisited.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.tsbUnVisited.Image = ((System.Drawing.Image)(resources.GetObject("tsbUnVisited.Image")));
            this.tsbUnVisited.ImageTransparentColor = Color.Magenta;
            this.tsbUnVisited.Name = "tsbUnVisited";
            this.tsbUnVisited.Size = new System.Drawing.Size(91, 22);
            this.tsbUnVisited.Text = "Не посещенные";
            this.tsbUnVisited.Click += new EventHandler(this.tsbUnVisited_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // pictureBrowserControl1
            // 
            this.pictureBrowserControl1.AutoScroll = true;
            this.pictureBrowserControl1.BorderStyle = BorderStyle.FixedSingle;
            this.pictureBrowserControl1.ContextMenuStrip = this.contextMenuStrip1;
            this.pictureBrowserControl1.Dock = DockStyle.Fill;
            this.pictureBrowserControl1.Location = new System.Drawing.Point(24, 25);
            this.pictureBrowserControl1.Name = "pictureBrowserControl1";
            this.pictureBrowserControl1.OriginalImage = null;
            this.pictureBrowserControl1.Size = new System.Drawing.Size(623, 489);
            this.pictureBrowserControl1.TabIndex = 18;
            this.pictureBrowserControl1.VisibleImage = null;
            this.pictureBrowserControl1.ZoomPercent = 100;
            this.pictureBrowserControl1.DoubleClick += new EventHandler(this.pictureBrowserControl1_DoubleClick);
            this.pictureBrowserControl1.MouseClick += new MouseEventHandler(this.pictureBrowserControl1_MouseClick);
            this.pictureBrowserControl1.MouseDown += new MouseEventHandler(this.pictureBrowserControl1_MouseDown);
            // 
            // dockPanel1
            // 
            this.dockPanel1.Dock = DockStyle.Right;
            this.dockPanel1.Location = new System.Drawing.Point(647, 25);
            // 
            // dockPanel1.MainPanel
            // 
            this.dockPanel1.MainPanel.AutoScroll = true;
            this.dockPanel1.MainPanel.Controls.Add(this.dtpObjectTypes);
            this.dockPanel1.MainPanel.Controls.Add(this.dockTextPanel1);
            this.dockPanel1.MainPanel.Controls.Add(this.dockTextPanelControl1);
            this.dockPanel1.MainPanel.Controls.Add(this.dtpEditMarker);
            this.dockPanel1.MainPanel.Controls.Add(this.dtpLittleMap);
            this.dockPanel1.MainPanel.Dock = DockStyle.Fill;
            this.dockPanel1.MainPanel.Location = new System.Drawing.Point(9, 0);
            this.dockPanel1.MainPanel.Name = "DockPanel";
            this.dockPanel1.MainPanel.Size = new System.Drawing.Size(211, 529);
            this.dockPanel1.MainPanel.TabIndex = 1;
            this.dockPanel1.MinimumSize = new System.Drawing.Size(220, 200);
            this.dockPanel1.Name = "dockPanel1";
            this.dockPanel1.Size = new System.Drawing.Size(220, 529);
            this.dockPanel1.TabIndex = 17;
            // 
            // dockTextPanel1
            // 
            this.dockTextPanel1.Cursor = Cursors.Default;
            this.dockTextPanel1.Dock = DockStyle.Top;
            this.dockTextPanel1.Expanded = false;
            this.dockTextPanel1.Location = new System.Drawing.Point(0, 727);
            // 
            // dockTextPanel1.MainPanel
            // 
            this.dockTextPanel1.MainPanel.BorderStyle = BorderStyle.FixedSingle;
            this.dockTextPanel1.MainPanel.Controls.Add(this.searchControl1);
            this.dockTextPanel1.MainPanel.Dock = DockStyle.Fill;
            this.dockTextPanel1.MainPanel.Location = new System.Drawing.Point(0, 23);
            this.dockTextPanel1.MainPanel.Name = "DockTextPanelControl";
            this.dockTextPanel1.MainPanel.Size = new System.Drawing.Size(195, 0);
            this.dockTextPanel1.MainPanel.TabIndex = 1;
            this.dockTextPanel1.Name = "dockTextPanel1";
            this.dockTextPanel1.OriginalSize = new System.Drawing.Size(195, 361);
            this.dockTextPanel1.Padding = new Padding(0, 0, 0, 2);
            this.dockTextPanel1.Size = new System.Drawing.Size(195, 25);
            this.dockTextPanel1.TabIndex = 6;
            this.dockTextPanel1.Text = "dockTextPanel1";
            this.dockTextPanel1.TextCaption = "Фильтр-поиск";
            // 
            // searchControl1
            // 
            this.searchControl1.Dock = DockStyle.Fill;
            this.searchControl1.Location = new System.Drawing.Point(0, 0);
            this.searchControl1.MarkerControls = null;
            this.searchControl1.Name = "searchControl1";
            this.searchControl1.Size = new System.Drawing.Size(193, 0);
            this.searchControl1.TabIndex = 0;
            // 
            // dtpObjectTypes
            // 
            this.dtpObjectTypes.Cursor = Cursors.Default;
            this.dtpObjectTypes.Dock = DockStyle.Top;
            this.dtpObjectTypes.Expanded = false;
            this.dtpObjectTypes.Location = new System.Drawing.Point(0, 752);
            // 
            // dtpObjectTypes.MainPanel
            // 
            this.dtpObjectTypes.MainPanel.BorderStyle = BorderStyle.FixedSingle;
            this.dtpObjectTypes.MainPanel.Controls.Add(this.markerTypesFilterControl1);
            this.dtpObjectTypes.MainPanel.Dock = DockStyle.Fill;
            this.dtpObjectTypes.MainPanel.Location = new System.Drawing.Point(0, 23);
            this.dtpObjectTypes.MainPanel.Name = "DockTextPanelControl";
            this.dtpObjectTypes.MainPanel.Size = new System.Drawing.Size(195, 0);
            this.dtpObjectTypes.MainPanel.TabIndex = 1;
            this.dtpObjectTypes.Name = "dtpObjectTypes";
            this.dtpObjectTypes.OriginalSize = new System.Drawing.Size(195, 330);
            this.dtpObjectTypes.Padding = new Padding(0, 0, 0, 2);
            this.dtpObjectTypes.Size = new System.Drawing.Size(195, 25);
            this.dtpObjectTypes.TabIndex = 8;
            this.dtpObjectTypes.TextCaption = "Типы маркеров";
            // 
            // markerTypesFilterControl1
            // 
            this.markerTypesFilterControl1.Dock = DockStyle.Fill;
            this.markerTypesFilterControl1.Location = new System.Drawing.Point(0, 0);
            this.markerTypesFilterControl1.Name = "markerTypesFilterControl1";
            this.markerTypesFilterControl1.Size = new System.Drawing.Size(193, 0);
            this.markerTypesFilterControl1.TabIndex = 0;
            // 
            // dockTextPanelControl1
            // 
            this.dockTextPanelControl1.Cursor = Cursors.Default;
            this.dockTextPanelControl1.Dock = DockStyle.Top;
            this.dockTextPanelControl1.Location = new System.Drawing.Point(0, 501);
            // 
            // dockTextPanelControl1.MainPanel
            // 
            this.dockTextPanelControl1.MainPanel.BorderStyle = BorderStyle.FixedSingle;
            this.dockTextPanelControl1.MainPanel.Controls.Add(this.markerPhotosControl1);
            this.dockTextPanelControl1.MainPanel.Dock = DockStyle.Fill;
            this.dockTextPanelControl1.MainPanel.Location = new System.Drawing.Point(0, 23);
            this.dockTextPanelControl1.MainPanel.Name = "DockTextPanelControl";
            this.dockTextPanelControl1.MainPanel.Size = new System.Drawing.Size(195, 201);
            this.dockTextPanelControl1.MainPanel.TabIndex = 1;
            this.dockTextPanelControl1.Name = "dockTextPanelControl1";
            this.dockTextPanelControl1.OriginalSize = new System.Drawing.Size(195, 226);
            this.dockTextPanelControl1.Padding = new Padding(0, 0, 0, 2);
            this.dockTextPanelControl1.Size = new System.Drawing.Size(195, 226);
            this.dockTextPanelControl1.TabIndex = 7;
            this.dockTextPanelControl1.Text = "dockTextPanelControl1";
            this.dockTextPanelControl1.TextCaption = "Фотографии";
            // 
            // markerPhotosControl1
            // 
            this.markerPhotosControl1.Dock = DockStyle.Fill;
            this.markerPhotosControl1.Location = new System.Drawing.Point(0, 0);
            this.markerPhotosControl1.Name = "markerPhotosControl1";
            this.markerPhotosControl1.Size = new System.Drawing.Size(193, 199);
            this.markerPhotosControl1.TabIndex = 0;
            // 
            // dtpEditMarker
            // 
            this.dtpEditMarker.Cursor = Cursors.Default;
            this.dtpEditMarker.Dock = DockStyle.Top;
            this.dtpEditMarker.Location = new System.Drawing.Point(0, 173);
            // 
            // dtpEditMarker.MainPanel
            // 
            this.dtpEditMarker.MainPanel.BorderStyle = BorderStyle.FixedSingle;
            this.dtpEditMarker.MainPanel.Controls.Add(this.markerEditControl1);
            this.dtpEditMarker.MainPanel.Dock = DockStyle.Fill;
            this.dtpEditMarker.MainPanel.Location = new System.Drawing.Point(0, 23);
            this.dtpEditMarker.MainPanel.Name = "DockTextPanelControl";
            this.dtpEditMarker.MainPanel.Size = new System.Drawing.Size(195, 303);
            this.dtpEditMarker.MainPanel.TabIndex = 1;
            this.dtpEditMarker.Name = "dtpEditMarker";
            this.dtpEditMarker.OriginalSize = new System.Drawing.Size(195, 328);
            this.dtpEditMarker.Padding = new Padding(0, 0, 0, 2);
            this.dtpEditMarker.Size = new System.Drawing.Size(195, 328);
            this.dtpEditMarker.TabIndex = 5;
            this.dtpEditMarker.TextCaption = "Маркер";
            // 
            // markerEditControl1
            // 
            this.markerEditControl1.Dock = DockStyle.Fill;
            this.markerEditControl1.Location = new System.Drawing.Point(0, 0);
            this.markerEditControl1.MarkerControl = null;
            this.markerEditControl1.MinimumSize = new System.Drawing.Size(191, 200);
            this.markerEditControl1.Name = "markerEditControl1";
            this.markerEditControl1.Size = new System.Drawing.Size(193, 301);
            this.markerEditControl1.TabIndex = 0;
            // 
            // dtpLittleMap
            // 
            this.dtpLittleMap.Cursor = Cursors.Default;
            this.dtpLittleMap.Dock = DockStyle.Top;
            this.dtpLittleMap.Location = new System.Drawing.Point(0, 0);
            // 
            // dtpLittleMap.MainPanel
            // 
            this.dtpLittleMap.MainPanel.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.dtpLittleMap.MainPanel.BorderStyle = BorderStyle.FixedSingle;
            this.dtpLittleMap.MainPanel.Controls.Add(this.littleMapControl1);
            this.dtpLittleMap.MainPanel.Location = new System.Drawing.Point(0, 23);
            this.dtpLittleMap.MainPanel.Name = "DockTextPanelControl";
            this.dtpLittleMap.MainPanel.Size = new System.Drawing.Size(195, 148);
            this.dtpLittleMap.MainPanel.TabIndex = 1;
            this.dtpLittleMap.Name = "dtpLittleMap";
            this.dtpLittleMap.OriginalSize = new System.Drawing.Size(195, 173);
            this.dtpLittleMap.Padding = new Padding(0, 0, 0, 2);
            this.dtpLittleMap.Size = new System.Drawing.Size(195, 173);
            this.dtpLittleMap.TabIndex = 4;
            this.dtpLittleMap.TextCaption = "Мини-карта";
            // 
            // littleMapControl1
            // 
            this.littleMapControl1.Dock = DockStyle.Fill;
            this.littleMapControl1.Location = new System.Drawing.Point(0, 0);
            this.littleMapControl1.Name = "littleMapControl1";
            this.littleMapControl1.Size = new System.Drawing.Size(193, 146);
            this.littleMapControl1.TabIndex = 4;
            // 
            // MapControl
            // 
            this.Controls.Add(this.pictureBrowserControl1);
            this.Controls.Add(this.lblPercent);
            this.Controls.Add(this.trackBar1);
            this.Controls.Add(this.dockPanel1);
            this.Controls.Add(this.toolStrip2);
            this.Controls.Add(this.toolStrip1);
            this.Name = "MapControl";
            this.Size = new System.Drawing.Size(867, 554);
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
            this.cntxmnObjectTypes.ResumeLayout(false);
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.dockPanel1.MainPanel.ResumeLayout(false);
            this.dockPanel1.ResumeLayout(false);
            this.dockTextPanel1.MainPanel.ResumeLayout(false);
            this.dockTextPanel1.ResumeLayout(false);
            this.dtpObjectTypes.MainPanel.ResumeLayout(false);
            this.dtpObjectTypes.ResumeLayout(false);
            this.dockTextPanelControl1.MainPanel.ResumeLayout(false);
            this.dockTextPanelControl1.ResumeLayout(false);
            this.dtpEditMarker.MainPanel.ResumeLayout(false);
            this.dtpEditMarker.ResumeLayout(false);
            this.dtpLittleMap.MainPanel.ResumeLayout(false);
            this.dtpLittleMap.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ContextMenuStrip cntxmnObjectTypes;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private CaldeLor.DockPanelControl dockPanel1;
        private CaldeLor.DockTextPanelControl dockTextPanel1;
        private CaldeLor.DockTextPanelControl dtpEditMarker;
        private CaldeLor.DockTextPanelControl dtpLittleMap;
        private CaldeLor.DockTextPanelControl dtpObjectTypes;
        private OblivionMap.MarkerTypesFilterControl markerTypesFilterControl1;
        private System.Windows.Forms.ImageList imglstIcons;
        private OblivionMap.LittleMapControl littleMapControl1;
        public CaldeLor.PictureBrowserControl pictureBrowserControl1;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.TrackBar trackBar1;
        private System.Windows.Forms.ToolStripButton tsbTitles;
        private System.Windows.Forms.ToolStripMenuItem выбратьВсеToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem инвертироватьВыборToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem снятьВыборСоВсехToolStripMenuItem;
        private OblivionMap.MarkerEditControl markerEditControl1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private OblivionMap.SearchMarkerControl searchControl1;
        private System.Windows.Forms.ToolStripButton tbLittleMap;
        private System.Windows.Forms.ToolStripButton tbMarker;
        private System.Windows.Forms.ToolStripButton tbSaveToFile;
        private System.Windows.Forms.Label lblPercent;
        private CaldeLor.DockTextPanelControl dockTextPanelControl1;
        private OblivionMap.MarkerPhotosControl markerPhotosControl1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tsbAvtive;
        private System.Windows.Forms.ToolStripButton tsbVisited;
        private System.Windows.Forms.ToolStripButton tsbUnVisited;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
    }
}
