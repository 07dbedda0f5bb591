/*
 * A DevExpress scrollable container that applies a 宋体 11.25pt font to both its Appearance and its
 * own Font. It keeps the same permission gating as the other controls here: setZdyEnable writes
 * ZdyRight AND the last requested Enabled value into base.Enabled. ZdyRihgtChanging and
 * ZdyRihgtChanged are raised around each Enabled assignment, not around ZdyRight.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.ViewInfo;
namespace IxleVan.Common.PhisCtrl
{
    /// <summary>
    /// 容器控件
    /// </summary>
    public class PhisScrollableControl : DevExpress.XtraEditors.XtraScrollableControl
    {
        public PhisScrollableControl()
        {
            this.Appearance.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Appearance.Options.UseFont = true;
            // Also sets the WinForms Font property, which is separate from the DevExpress
            // appearance font above.
            this.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
        }

        #region 权限控制

        /// <summary>
        /// Kept for outside code; not read in this class.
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
                // Recomputes immediately, so withdrawing permission disables the container, and
                // with it its child controls, even if Enabled was set true.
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
                // Runs before _ZdyEnabled changes, and for every assignment, including unchanged
                // values.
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
            // Returns base.Enabled, the combined value. An assignment made through a base-type
            // reference sets it without touching either flag.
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
