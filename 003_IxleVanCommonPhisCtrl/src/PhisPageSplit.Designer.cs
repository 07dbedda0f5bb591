namespace IxleVan.Common.PhisCtrl
{
    partial class PhisPageSplit
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem3 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.SuperToolTip superToolTip4 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem4 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.SuperToolTip superToolTip5 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem5 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.SuperToolTip superToolTip6 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem6 = new DevExpress.Utils.ToolTipTitleItem();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barSplit = new DevExpress.XtraBars.Bar();
            this.labPageCount = new DevExpress.XtraBars.BarStaticItem();
            this.labRecordCount = new DevExpress.XtraBars.BarStaticItem();
            this.labPageSize = new DevExpress.XtraBars.BarStaticItem();
            this.btnFirst = new DevExpress.XtraBars.BarButtonItem();
            this.btnPrev = new DevExpress.XtraBars.BarButtonItem();
            this.btnNext = new DevExpress.XtraBars.BarButtonItem();
            this.btnLast = new DevExpress.XtraBars.BarButtonItem();
            this.labGo1 = new DevExpress.XtraBars.BarStaticItem();
            this.txtCurrentPage = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemSpinEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.labGo2 = new DevExpress.XtraBars.BarStaticItem();
            this.btnGoto = new DevExpress.XtraBars.BarButtonItem();
            this.btnAll = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.repositoryItemTextEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit2)).BeginInit();
            this.SuspendLayout();
            // 
            // barManager1
            // 
            this.barManager1.AllowCustomization = false;
            this.barManager1.AllowMoveBarOnToolbar = false;
            this.barManager1.AllowQuickCustomization = false;
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.barSplit});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.DockWindowTabFont = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.labPageCount,
            this.labRecordCount,
            this.labPageSize,
            this.btnFirst,
            this.btnPrev,
            this.btnNext,
            this.btnLast,
            this.labGo1,
            this.labGo2,
            this.btnGoto,
            this.btnAll,
            this.txtCurrentPage});
            this.barManager1.MaxItemId = 15;
            this.barManager1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTextEdit1,
            this.repositoryItemTextEdit2,
            this.repositoryItemSpinEdit1});
            this.barManager1.ShowFullMenusAfterDelay = false;
            this.barManager1.ShowScreenTipsInToolbars = false;
            this.barManager1.StatusBar = this.barSplit;
            this.barManager1.UseAltKeyForMenu = false;
            this.barManager1.UseF10KeyForMenu = false;
            // 
            // barSplit
            // 
            this.barSplit.Appearance.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.barSplit.Appearance.Options.UseFont = true;
            this.barSplit.BarName = "Tools";
            this.barSplit.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
            this.barSplit.DockCol = 0;
            this.barSplit.DockRow = 0;
            this.barSplit.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            this.barSplit.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.labPageCount, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.labRecordCount, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.labPageSize, true),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnFirst, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnPrev, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnNext, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnLast, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(this.labGo1, true),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.Width, this.txtCurrentPage, "", false, true, true, 62),
            new DevExpress.XtraBars.LinkPersistInfo(this.labGo2),
            new DevExpress.XtraBars.LinkPersistInfo(((DevExpress.XtraBars.BarLinkUserDefines)((DevExpress.XtraBars.BarLinkUserDefines.PaintStyle | DevExpress.XtraBars.BarLinkUserDefines.KeyTip))), this.btnGoto, "", false, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph, ""),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnAll, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph)});
            this.barSplit.OptionsBar.AllowQuickCustomization = false;
            this.barSplit.OptionsBar.DisableClose = true;
            this.barSplit.OptionsBar.DisableCustomization = true;
            this.barSplit.OptionsBar.DrawDragBorder = false;
            this.barSplit.OptionsBar.UseWholeRow = true;
            this.barSplit.Text = "Tools";
            // 
            // labPageCount
            // 
            this.labPageCount.Border = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.labPageCount.Caption = "0/0页";
            this.labPageCount.Id = 0;
            this.labPageCount.Name = "labPageCount";
            this.labPageCount.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // labRecordCount
            // 
            this.labRecordCount.Border = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.labRecordCount.Caption = "共0条";
            this.labRecordCount.Id = 1;
            this.labRecordCount.Name = "labRecordCount";
            this.labRecordCount.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // labPageSize
            // 
            this.labPageSize.Border = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.labPageSize.Caption = "每页0条";
            this.labPageSize.Id = 2;
            this.labPageSize.Name = "labPageSize";
            this.labPageSize.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // btnFirst
            // 
            this.btnFirst.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.btnFirst.Caption = "首页";
            this.btnFirst.Enabled = false;
            this.btnFirst.Glyph = global::IxleVan.Common.PhisCtrl.Properties.Resources.PageSplitFirt;
            this.btnFirst.Id = 3;
            this.btnFirst.Name = "btnFirst";
            this.btnFirst.OwnFont = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnFirst.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
            toolTipTitleItem1.Text = "首页";
            superToolTip1.Items.Add(toolTipTitleItem1);
            this.btnFirst.SuperTip = superToolTip1;
            this.btnFirst.UseOwnFont = true;
            this.btnFirst.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnFirst_ItemClick);
            // 
            // btnPrev
            // 
            this.btnPrev.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.btnPrev.Caption = "上页";
            this.btnPrev.Enabled = false;
            this.btnPrev.Glyph = global::IxleVan.Common.PhisCtrl.Properties.Resources.PageSplitPrior;
            this.btnPrev.Id = 4;
            this.btnPrev.Name = "btnPrev";
            toolTipTitleItem2.Text = "上页";
            superToolTip2.Items.Add(toolTipTitleItem2);
            this.btnPrev.SuperTip = superToolTip2;
            this.btnPrev.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnPrev_ItemClick);
            // 
            // btnNext
            // 
            this.btnNext.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.btnNext.Caption = "下页";
            this.btnNext.Enabled = false;
            this.btnNext.Glyph = global::IxleVan.Common.PhisCtrl.Properties.Resources.PageSplitNext;
            this.btnNext.Id = 6;
            this.btnNext.Name = "btnNext";
            this.btnNext.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
            toolTipTitleItem3.Text = "下页";
            superToolTip3.Items.Add(toolTipTitleItem3);
            this.btnNext.SuperTip = superToolTip3;
            this.btnNext.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnNext_ItemClick);
            // 
            // btnLast
            // 
            this.btnLast.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.btnLast.Caption = "末页";
            this.btnLast.Enabled = false;
            this.btnLast.Glyph = global::IxleVan.Common.PhisCtrl.Properties.Resources.PageSplitLast;
            this.btnLast.Id = 7;
            this.btnLast.Name = "btnLast";
            this.btnLast.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
            toolTipTitleItem4.Text = "末页";
            superToolTip4.Items.Add(toolTipTitleItem4);
            this.btnLast.SuperTip = superToolTip4;
            this.btnLast.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnLast_ItemClick);
            // 
            // labGo1
            // 
            this.labGo1.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.labGo1.Border = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.labGo1.Caption = "第";
            this.labGo1.Id = 9;
            this.labGo1.Name = "labGo1";
            this.labGo1.TextAlignment = System.Drawing.StringAlignment.Far;
            // 
            // txtCurrentPage
            // 
            this.txtCurrentPage.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.txtCurrentPage.Edit = this.repositoryItemSpinEdit1;
            this.txtCurrentPage.EditValue = 1;
            this.txtCurrentPage.Id = 14;
            this.txtCurrentPage.Name = "txtCurrentPage";
            // 
            // repositoryItemSpinEdit1
            // 
            this.repositoryItemSpinEdit1.Appearance.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.repositoryItemSpinEdit1.Appearance.Options.UseFont = true;
            this.repositoryItemSpinEdit1.AutoHeight = false;
            this.repositoryItemSpinEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEdit1.Mask.EditMask = "##########";
            this.repositoryItemSpinEdit1.MaxLength = 10;
            this.repositoryItemSpinEdit1.MaxValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.repositoryItemSpinEdit1.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.repositoryItemSpinEdit1.Name = "repositoryItemSpinEdit1";
            // 
            // labGo2
            // 
            this.labGo2.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.labGo2.Border = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.labGo2.Caption = "页";
            this.labGo2.Id = 11;
            this.labGo2.Name = "labGo2";
            this.labGo2.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // btnGoto
            // 
            this.btnGoto.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.btnGoto.Caption = "转入";
            this.btnGoto.Enabled = false;
            this.btnGoto.Glyph = global::IxleVan.Common.PhisCtrl.Properties.Resources.PageSplitGoto;
            this.btnGoto.Id = 12;
            this.btnGoto.Name = "btnGoto";
            this.btnGoto.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
            toolTipTitleItem5.Text = "转入";
            superToolTip5.Items.Add(toolTipTitleItem5);
            this.btnGoto.SuperTip = superToolTip5;
            this.btnGoto.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnGo_ItemClick);
            // 
            // btnAll
            // 
            this.btnAll.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.btnAll.Caption = "全部";
            this.btnAll.Enabled = false;
            this.btnAll.Glyph = global::IxleVan.Common.PhisCtrl.Properties.Resources.PageSplitAll;
            this.btnAll.Id = 13;
            this.btnAll.Name = "btnAll";
            this.btnAll.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
            toolTipTitleItem6.Text = "全部";
            superToolTip6.Items.Add(toolTipTitleItem6);
            this.btnAll.SuperTip = superToolTip6;
            this.btnAll.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.btnAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnAll_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.Appearance.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.barDockControlTop.Appearance.Options.UseFont = true;
            // 
            // repositoryItemTextEdit1
            // 
            this.repositoryItemTextEdit1.AutoHeight = false;
            this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            // 
            // repositoryItemTextEdit2
            // 
            this.repositoryItemTextEdit2.Appearance.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.repositoryItemTextEdit2.Appearance.Options.UseFont = true;
            this.repositoryItemTextEdit2.AutoHeight = false;
            this.repositoryItemTextEdit2.Name = "repositoryItemTextEdit2";
            // 
            // PhisPageSplit
            // 
            this.Appearance.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "PhisPageSplit";
            this.Size = new System.Drawing.Size(840, 28);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit2)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit2;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit1;
        private DevExpress.XtraBars.Bar barSplit;
        private DevExpress.XtraBars.BarStaticItem labPageCount;
        private DevExpress.XtraBars.BarStaticItem labRecordCount;
        private DevExpress.XtraBars.BarStaticItem labPageSize;
        private DevExpress.XtraBars.BarButtonItem btnFirst;
        private DevExpress.XtraBars.BarButtonItem btnPrev;
        private DevExpress.XtraBars.BarButtonItem btnNext;
        private DevExpress.XtraBars.BarButtonItem btnLast;
        private DevExpress.XtraBars.BarStaticItem labGo1;
        private DevExpress.XtraBars.BarEditItem txtCurrentPage;
        private DevExpress.XtraBars.BarStaticItem labGo2;
        private DevExpress.XtraBars.BarButtonItem btnGoto;
        private DevExpress.XtraBars.BarButtonItem btnAll;
    }
}
