/*
 * A DevExpress tree list that sets a 宋体 11.25pt font on its footer, header and rows. On each Enter
 * it calls PhisCtrlPubMethod.SetImeHalf to switch the input method to half-width shape. Its
 * enabled state is the AND of the ZdyRight permission flag and the last value assigned to the
 * hiding Enabled property, recomputed by setZdyEnable whenever either is set. Only Enabled
 * assignments raise the change events.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace IxleVan.Common.PhisCtrl
{
     /// <summary>
    /// 树状列表
    /// </summary>
    public class PhisTreeList : DevExpress.XtraTreeList.TreeList
    {
        #region 权限控制

        public PhisTreeList()
        {
            this.Appearance.FooterPanel.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Appearance.FooterPanel.Options.UseFont = true;
            this.Appearance.HeaderPanel.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Appearance.HeaderPanel.Options.UseFont = true;
            this.Appearance.Row.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Appearance.Row.Options.UseFont = true;
            // The handler passes the tree list as sender, which SetImeHalf needs to be a Control.
            this.Enter += new System.EventHandler(this.PhisTreeList_Enter);
        }
        private void PhisTreeList_Enter(object sender, System.EventArgs e)
        {
            PhisCtrlPubMethod.SetImeHalf(sender);
        }

        /// <summary>
        /// Stored for callers; not read in this class.
        /// </summary>
        private string _sZdyRightCode;
        /// <summary>
        /// 权限代码
        /// </summary>
        [DefaultValue("")]
        [Category("自定义属性")]
        [Description("控件权限控制代码")]
        public string ZdyRightCode
        {
            set { _sZdyRightCode = value; }
            get { return _sZdyRightCode; }
        }
        private bool _ZdyRight = true;
        /// <summary>
        /// 权限控制,拥有权限为true,否则为false
        /// </summary>
        [DefaultValue(true)]
        [Category("自定义属性")]
        [Description("控件权限控制")]
        public bool ZdyRight
        {
            set
            {
                _ZdyRight = value;
                // Example: with Enabled last set true, ZdyRight=false disables the list and
                // ZdyRight=true enables it again.
                setZdyEnable();
            }
            get { return _ZdyRight; }
        }
        //因为窗体初始化时控件权限Enable会覆盖EnableZdy
        protected void setZdyEnable()
        {
            base.Enabled = _ZdyRight && _ZdyEnabled;
        }
        private bool _ZdyEnabled = true;
        /// <summary>
        /// 是否可以使用,管理控制权限也影响
        /// </summary>
        [DefaultValue(true)]
        [Category("自定义属性")]
        [Description("是否可以使用，控件权限控制影响")]
        public new bool Enabled
        {
            set
            {
                // Fires before the flag changes, and on every assignment, including a repeat of
                // the current value.
                if (this.ZdyRihgtChanging != null)
                {
                    this.ZdyRihgtChanging(this, new EventArgs());
                }
                _ZdyEnabled = value;
                setZdyEnable();

                if (this.ZdyRihgtChanged != null)
                {
                    this.ZdyRihgtChanged(this, new EventArgs());
                }
            }
            // Returns base.Enabled, the combined value. An assignment through a Control or
            // TreeList reference sets base.Enabled without updating the flags.
            get { return base.Enabled; }
        }
        /// <summary>
        /// 权限发生变化后触发
        /// </summary>
        [Category("自定义事件")]
        [Description("控件权限发生变化后触发")]
        [Browsable(true), ToolboxItem(true)]
        public event EventHandler ZdyRihgtChanged;
        /// <summary>
        /// 权限发升变化前触发
        /// </summary>
        [Category("自定义事件")]
        [Description("控件权限发升变化前触发")]
        [Browsable(true), ToolboxItem(true)]
        public event EventHandler ZdyRihgtChanging;
        #endregion



    }
}
