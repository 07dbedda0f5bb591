/*
 * A paging toolbar keeps its state in private fields: page number, page count, page size, record
 * count, and the first and last record indexes of the current page. Setting ZdyRecordCount or
 * ZdyPageSize runs SetPageCount, which returns to page 1 and recomputes the page count. The
 * record-count setter also runs SetPageInfo to refresh labels and buttons. Each navigation click
 * changes _PageNumber and calls Bind, which clamps the page, computes the record range, raises
 * ZdyPageChanged and then redraws the bar. The event argument is built with no arguments here, so
 * handlers can read the range from ZdyRecordBeginIno and ZdyRecordEndIno.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;


namespace IxleVan.Common.PhisCtrl
{
    /// <summary>
    /// 自定义用户控件――查询结果分页工具栏
    /// </summary>
    public partial class PhisPageSplit : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// After InitializeComponent every navigation button starts disabled, as the designer sets
        /// them, until a record count is assigned and SetPageInfo decides which to enable.
        /// </summary>
        public PhisPageSplit()
        {
            InitializeComponent();
        }

        #region "自定义属性"


        #region  "变量"
        /// <summary>
        /// 1-based index of the first record on the current page; written by SetPageCount, Bind and
        /// btnAll_ItemClick.
        /// </summary>
        private int _RecordBeginIno = 1;
        /// <summary>
        /// 开始记录序号
        /// </summary>
        [Category("自定义属性")]
        [Browsable(false)]
        [Description("开始记录序号")]
        [DefaultValue(1)]
        public int ZdyRecordBeginIno
        {
            get { return this._RecordBeginIno; }
        }

        /// <summary>
        /// Computed as page number times page size and not capped at the record count: with 120
        /// records, 50 per page and page 3, the range is 101..150.
        /// </summary>
        private int _RecordEndIno = 50;
        /// <summary>
        /// 结束记录序号
        /// </summary>
        [Category("自定义属性")]
        [Browsable(false)]
        [Description("结束记录序号")]
        [DefaultValue(50)]
        public int ZdyRecordEndIno
        {
            get { return this._RecordEndIno; }
        }

        /// <summary>
        /// Stays 0 while there are no records, so the label then reads "1/0页".
        /// </summary>
        private int _PageCount = 0;
        /// <summary>
        /// 总页数
        /// <para>总记录数/每页显示记录数</para>
        /// </summary>
        [Category("自定义属性")]
        [Browsable(false)]
        [Description("总页数(总记录数/每页显示记录数)")]
        [DefaultValue(0)]
        public int ZdyPageCount
        {
            get { return this._PageCount; }
        }

        /// <summary>
        /// 1-based; button handlers may push it out of range, and Bind pulls it back before using
        /// it.
        /// </summary>
        private int _PageNumber = 1;
        /// <summary>
        /// 当前页码
        /// </summary>
        [Category("自定义属性")]
        [Browsable(false)]
        [Description("当前页码")]
        [DefaultValue(1)]
        public int ZdyPageNumber
        {
            get { return this._PageNumber; }
        }

        private int _PageSize = 50;
        /// <summary>
        /// 每页显示记录数
        /// </summary>
        [Category("自定义属性")]
        [Description("每页显示记录数")]
        [DefaultValue(50)]
        public int ZdyPageSize
        {
            get
            {
                return _PageSize;
            }
            set
            {
                // Clamping to at least 1 keeps the division in SetPageCount away from zero. This
                // setter does not call SetPageInfo, so the "每页" label and the buttons only catch
                // up when ZdyRecordCount is set afterwards or a page is bound.
                if (value < 1) value = 1;
                this._PageSize = value;
                SetPageCount();
            }
        }

        private int _RecordCount = 0;
        /// <summary>
        /// 总记录数
        /// </summary>
        [Category("自定义属性")]
        [Browsable(false)]
        [Description("总记录数")]
        [DefaultValue(0)]
        public int ZdyRecordCount
        {
            get
            {
                return _RecordCount;
            }
            set
            {
                // Negative counts become 0; assigning resets to page 1 and redraws the bar, but
                // does not raise ZdyPageChanged, so the caller loads the first page itself.
                if (value < 0) value = 0;
                this._RecordCount = value;
                SetPageCount();
                SetPageInfo();
            }
        }

        #endregion

        #region "显示与隐藏"

        private bool _ShowBtnCaption = true;
        /// <summary>
        /// 是否显示按钮上的文字
        /// </summary>
        [Category("自定义属性")]
        [Description("是否显示按钮上的文字")]
        [DefaultValue(true)]
        public bool ZdyShowBtnCaption
        {
            get
            {
                return _ShowBtnCaption;
            }
            set
            {
                _ShowBtnCaption = value;
                // With captions hidden, screen tips are switched on so the SuperTip titles set in
                // the designer still name each button on hover.
                if (_ShowBtnCaption)
                {
                    this.btnFirst.Caption = "首页";
                    this.btnPrev.Caption = "上页";
                    this.btnNext.Caption = "下页";
                    this.btnLast.Caption = "末页";
                    this.btnGoto.Caption = "转入";
                    this.btnAll.Caption = "全部";
                    this.barManager1.ShowScreenTipsInToolbars = false;
                }
                else
                {
                    this.btnFirst.Caption = "";
                    this.btnPrev.Caption = "";
                    this.btnNext.Caption = "";
                    this.btnLast.Caption = "";
                    this.btnGoto.Caption = "";
                    this.btnAll.Caption = "";
                    this.barManager1.ShowScreenTipsInToolbars = true;
                }
            }
        }

        /// <summary>
        /// 是否显示“每页记录数”标签
        /// </summary>
        private bool _ShowLabPageSize = true;
        [Category("自定义属性")]
        [Description("是否显示“每页记录数”标签")]
        [DefaultValue(true)]
        public bool ZdyShowLabPageSize
        {
            get
            {
                return _ShowLabPageSize;
            }
            set
            {
                _ShowLabPageSize = value;
                // Hiding uses Never visibility only; SetPageInfo keeps updating the caption, so
                // showing it again shows current values.
                if (_ShowLabPageSize)
                {
                    this.labPageSize.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                }
                else
                {
                    this.labPageSize.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                }
            }
        }

        private bool _ShowLabPageCount = true;
        /// <summary>
        /// 是否显示“页数”标签
        /// </summary>
        [Category("自定义属性")]
        [Description("是否显示“页数”标签")]
        [DefaultValue(true)]
        public bool ZdyShowLabPageCount
        {
            get
            {
                return _ShowLabPageCount;
            }
            set
            {
                _ShowLabPageCount = value;
                if (_ShowLabPageCount)
                {
                    this.labPageCount.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                }
                else
                {
                    this.labPageCount.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                }
            }
        }

        private bool _ShowLabRecordCount = true;
        /// <summary>
        /// 是否显示“记录总数”标签
        /// </summary>
        [Category("自定义属性")]
        [Description("是否显示“记录总数”标签")]
        [DefaultValue(true)]
        public bool ZdyShowLabRecordCount
        {
            get
            {
                return _ShowLabRecordCount;
            }
            set
            {
                _ShowLabRecordCount = value;
                if (_ShowLabRecordCount)
                {
                    this.labRecordCount.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                }
                else
                {
                    this.labRecordCount.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                }
            }
        }

        private bool _ShowBtnFirst = true;
        /// <summary>
        /// 是否显示“首页”按钮
        /// </summary>
        [Category("自定义属性")]
        [Description("是否显示“首页”按钮")]
        [DefaultValue(true)]
        public bool ZdyShowBtnFirst
        {
            get
            {
                return _ShowBtnFirst;
            }
            set
            {
                _ShowBtnFirst = value;
                if (_ShowBtnFirst)
                {
                    this.btnFirst.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                }
                else
                {
                    this.btnFirst.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                }
            }
        }

        private bool _ShowBtnPrev = true;
        /// <summary>
        /// 是否显示“上页”按钮
        /// </summary>
        [Category("自定义属性")]
        [Description("是否显示“上页”按钮")]
        [DefaultValue(true)]
        public bool ZdyShowBtnPrev
        {
            get
            {
                return _ShowBtnPrev;
            }
            set
            {
                _ShowBtnPrev = value;
                if (_ShowBtnPrev)
                {
                    this.btnPrev.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                }
                else
                {
                    this.btnPrev.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                }
            }
        }

        private bool _ShowBtnNext = true;
        /// <summary>
        /// 是否显示“下页”按钮
        /// </summary>
        [Category("自定义属性")]
        [Description("是否显示“下页”按钮")]
        [DefaultValue(true)]
        public bool ZdyShowBtnNext
        {
            get
            {
                return _ShowBtnNext;
            }
            set
            {
                _ShowBtnNext = value;
                if (_ShowBtnNext)
                {
                    this.btnNext.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                }
                else
                {
                    this.btnNext.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                }
            }
        }

        private bool _ShowBtnLast = true;
        /// <summary>
        /// 是否显示“末页”按钮
        /// </summary>
        [Category("自定义属性")]
        [Description("是否显示“末页”按钮")]
        [DefaultValue(true)]
        public bool ZdyShowBtnLast
        {
            get
            {
                return _ShowBtnLast;
            }
            set
            {
                _ShowBtnLast = value;
                if (_ShowBtnLast)
                {
                    this.btnLast.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                }
                else
                {
                    this.btnLast.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                }
            }
        }

        private bool _ShowBtnGoto = true;
        /// <summary>
        /// 是否显示“转入”按钮
        /// </summary>
        [Category("自定义属性")]
        [Description("是否显示“转入”按钮")]
        [DefaultValue(true)]
        public bool ZdyShowBtnGoto
        {
            get
            {
                return _ShowBtnGoto;
            }
            set
            {
                _ShowBtnGoto = value;
                // The goto feature is four bar items that are toggled together: both labels around
                // the page box, the spin box and the button.
                if (_ShowBtnGoto)
                {
                    this.labGo1.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                    this.labGo2.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                    this.txtCurrentPage.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                    this.btnGoto.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                }
                else
                {
                    this.labGo1.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                    this.labGo2.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                    this.txtCurrentPage.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                    this.btnGoto.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                }
            }
        }

        /// <summary>
        /// Defaults to false to match the designer, which starts btnAll with Never visibility.
        /// </summary>
        private bool _ShowQueryAll = false;
        /// <summary>
        /// 是否显示“全部”按钮
        /// </summary>
        [Category("自定义属性")]
        [Description("是否显示“全部”按钮")]
        [DefaultValue(false)]
        public bool ZdyShowQueryAll
        {
            get
            {
                return _ShowQueryAll;
            }
            set
            {
                _ShowQueryAll = value;
                if (_ShowQueryAll)
                {
                    this.btnAll.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                }
                else
                {
                    this.btnAll.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                }
            }
        }

        #endregion

        #endregion
        /// <summary>
        /// 自定义事件
        /// </summary>
        [Category("自定义事件")]
        [Browsable(true)]
        [Description("页面变化事件(应在该事件中实现数据查找，而非计算记录总数功能)")]
        public event EventPagingHandler ZdyPageChanged;

        /// <summary>
        /// 计算总页数
        /// </summary>
        private void SetPageCount()
        {
 
            // Any change of record count or page size sends the control back to page 1 and puts
            // the same value into the page box.
            this._PageNumber = 1;
            this.txtCurrentPage.EditValue = this._PageNumber;
            this._RecordBeginIno = 1;
            // Until Bind runs, the range is the first page, 1..page size.
            this._RecordEndIno = this._PageSize;
            if (this._RecordCount > 0)
            {
                // The page count is rounded up: 120 records at 50 per page gives 2.4, so 3 pages,
                // while 100 gives exactly 2. The spin box maximum follows it so the box cannot go
                // past the last page.
                this._PageCount = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(this._RecordCount) / Convert.ToDouble(this._PageSize)));
                this.repositoryItemSpinEdit1.MaxValue = this._PageCount;
            }
            else
            {
                // The spin box minimum is 1 in the designer, so its maximum is kept at 1, not 0,
                // when there are no records.
                this._PageCount = 0;
                this.repositoryItemSpinEdit1.MaxValue = 1;
            }
            
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        private void Bind()
        {
            // The upper cap is applied first and the lower bound second. When the page count is 0
            // the cap yields 0, and the second check turns it into 1. Typing 7 with 3 pages gives
            // page 3.
            if (_PageNumber > _PageCount)
            {
                _PageNumber = _PageCount;
            }
            if (_PageNumber <= 0)
            {
                _PageNumber = 1;
            }
            // Page 3 at 50 per page gives begin (3-1)*50+1 = 101 and end 150.
            _RecordBeginIno = (_PageNumber - 1) * _PageSize + 1;
            _RecordEndIno = (_PageNumber) * _PageSize;
            // The event fires before SetPageInfo, so while handlers run the labels and page box
            // still show the previous page.
            if (ZdyPageChanged != null)
            {
                ZdyPageChanged(new EventPageChangedArg());
            }
            SetPageInfo();
        }

        /// <summary>
        /// 设置页码、总记录数信息
        /// </summary>
        private void SetPageInfo()
        {
            // Example captions: "2/3页", "共120条", "每页50条".
            this.labPageCount.Caption = this._PageNumber.ToString() + "/" + this._PageCount.ToString() + "页";
            this.labRecordCount.Caption = "共" + _RecordCount.ToString() + "条";
            this.labPageSize.Caption = "每页" + _PageSize.ToString() + "条";
            this.txtCurrentPage.EditValue = this._PageNumber;

            if (this._PageNumber == 1)
            {
                this.btnPrev.Enabled = false;
                this.btnFirst.Enabled = false;
            }
            else
            {
                this.btnPrev.Enabled = true;
                this.btnFirst.Enabled = true;

            }

            // With no records the page count is 0, never equal to page 1, so this branch would
            // enable Next and Last; the block below turns them off again.
            if (this._PageNumber == this._PageCount)
            {
                this.btnLast.Enabled = false;
                this.btnNext.Enabled = false;
            }
            else
            {
                this.btnLast.Enabled = true;
                this.btnNext.Enabled = true;
            }

            // Runs last so it overrides both checks above: with no records or a single page, every
            // navigation button is disabled, including Goto and All.
            if (_RecordCount == 0 || _PageCount == 1)
            {
                this.btnNext.Enabled = false;
                this.btnLast.Enabled = false;
                this.btnFirst.Enabled = false;
                this.btnPrev.Enabled = false;
                this.btnGoto.Enabled = false;
                this.btnAll.Enabled = false;
            }
            else
            {
                this.btnGoto.Enabled = true;
                this.btnAll.Enabled = true;
            }
        }


        #region "工具栏事件"

        /// <summary>
        /// Jumps straight to page 1; Bind redraws the bar and disables First and Prev.
        /// </summary>
        private void btnFirst_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this._PageNumber = 1;
            Bind();
        }

        /// <summary>
        /// SetPageInfo disables this button on page 1; if the number still reaches 0, Bind raises
        /// it back to 1.
        /// </summary>
        private void btnPrev_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this._PageNumber--;
            Bind();
        }

        /// <summary>
        /// SetPageInfo disables this button on the last page; if the number goes past it, Bind caps
        /// it at the page count.
        /// </summary>
        private void btnNext_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this._PageNumber++;
            Bind();
        }

        /// <summary>
        /// Uses the page count computed by SetPageCount; Bind handles a count of 0 by falling back
        /// to page 1.
        /// </summary>
        private void btnLast_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this._PageNumber = this._PageCount;
            Bind();
        }

        private void btnGo_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            #region "检查输入是否合法"
            // An empty page box is stopped here with a message, because Convert.ToInt32 below
            // needs a value.
            if (this.txtCurrentPage.EditValue == null || this.txtCurrentPage.EditValue.ToString() == "")
            {
                System.Windows.Forms.MessageBox.Show("请输入【转入页】！", "提示");
                return;
            }
            #endregion

            // The value is compared as text with the current page, so re-entering the same page
            // does not reload. The spin box range keeps the number within 1..page count, and Bind
            // clamps it as well.
            if (this.txtCurrentPage.EditValue.ToString() != _PageNumber.ToString())
            {
                _PageNumber = Convert.ToInt32(this.txtCurrentPage.EditValue);
                Bind();
            }

        }

        /// <summary>
        /// Loads every record as one range and then locks the bar.
        /// </summary>
        private void btnAll_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Matches the case in which SetPageInfo disables the button: with nothing to page
            // there is nothing to expand.
            if (_RecordCount == 0 || _PageCount == 1)
            {
                return;
            }
            this._PageNumber = 1;
            this._RecordBeginIno = 1;
            // The end index becomes the record count before the event, so handlers see the range
            // 1..record count, for example 1..120.
            this._RecordEndIno = _RecordCount;
            if (ZdyPageChanged != null)
            {
                ZdyPageChanged(new EventPageChangedArg());
            }
            // Labels describe one page of all records, such as "1/1页" and "每页120条", while
            // _PageSize itself keeps its value.
            this.labPageCount.Caption = "1/1页";
            this.labRecordCount.Caption = "共" + _RecordCount.ToString() + "条";
            this.labPageSize.Caption = "每页" + _RecordCount.ToString() + "条";
            this.txtCurrentPage.EditValue = 1;
            // After the event the end index falls back to the page size, so later reads see the
            // first page's range again.
            this._RecordEndIno = _PageSize;
            // Every navigation button is disabled here. In the code shown, only the SetPageInfo
            // call in the ZdyRecordCount setter turns them back on, so assigning a record count
            // restores paging.
            this.btnNext.Enabled = false;
            this.btnLast.Enabled = false;
            this.btnFirst.Enabled = false;
            this.btnPrev.Enabled = false;
            this.btnGoto.Enabled = false;
            this.btnAll.Enabled = false;
        }


        #endregion


    }
    
}
