/*
 * A DevExpress tab control that sets a 宋体 11.25pt font on its own Font, its Appearance and its
 * page headers. It enables itself only while both ZdyRight and the last value given to the hiding
 * Enabled property are true. Each setter stores its flag and calls setZdyEnable to recompute
 * base.Enabled. ZdyRihgtChanging and ZdyRihgtChanged surround Enabled assignments only.
 */
using System;
using System.ComponentModel;

using System.Windows.Forms;

namespace IxleVan.Common.PhisCtrl
{
    /// <summary>
    /// 标签选项卡
    /// </summary>
    public class PhisTabControl : DevExpress.XtraTab.XtraTabControl
    {
        public PhisTabControl()
        {
            this.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Appearance.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Appearance.Options.UseFont = true;
            // Tab headers take their font from AppearancePage.Header, which is set here apart from
            // the control appearance.
            this.AppearancePage.Header.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.AppearancePage.Header.Options.UseFont = true;
        }
        #region 权限控制
        /// <summary>
        /// Only held here; the tab control never reads it.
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
                // Withdrawing permission disables the control at once, along with its pages,
                // regardless of Enabled.
                setZdyEnable();
            }
            get { return _ZdyRight; }
        }
        //因为窗体初始化时控件权限Enable会覆盖EnableZdy
        protected void setZdyEnable()
        {
            // Example: ZdyRight true and Enabled false gives false; both true gives true.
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
                // Raised before the change, while the old state is still visible, and even when
                // the value is unchanged.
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
            // Returns the combined state. Setting Enabled through a base-type reference bypasses
            // both flags.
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
