/*
 * A DevExpress split container that applies a 宋体 11.25pt font to its own appearance and caption,
 * and to each panel's appearance and caption. It gates its enabled state on two flags:
 * setZdyEnable writes ZdyRight AND the last value given to the hiding Enabled property into
 * base.Enabled, and both setters call it. Only the Enabled setter raises ZdyRihgtChanging before
 * the change and ZdyRihgtChanged after it.
 */
using System;
using System.ComponentModel;

using System.Windows.Forms;

namespace IxleVan.Common.PhisCtrl
{
    /// <summary>
    /// 设置控件附加权限名称
    /// </summary>
    public class PhisSplitContainerControl : DevExpress.XtraEditors.SplitContainerControl
    {
        public PhisSplitContainerControl()
        {
            this.Appearance.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Appearance.Options.UseFont = true;
            this.AppearanceCaption.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.AppearanceCaption.Options.UseFont = true;
            // Each panel gets its font twice: through its Appearance, and through its caption
            // appearance via a cast to GroupControl. That cast throws InvalidCastException at
            // construction if the panel is not a GroupControl.
            this.Panel1.Appearance.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Panel1.Appearance.Options.UseFont = true;
            ((DevExpress.XtraEditors.GroupControl)(this.Panel1)).AppearanceCaption.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            ((DevExpress.XtraEditors.GroupControl)(this.Panel1)).AppearanceCaption.Options.UseFont = true;
            // Panel2 is set up the same way as Panel1.
            this.Panel2.Appearance.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Panel2.Appearance.Options.UseFont = true;
            ((DevExpress.XtraEditors.GroupControl)(this.Panel2)).AppearanceCaption.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            ((DevExpress.XtraEditors.GroupControl)(this.Panel2)).AppearanceCaption.Options.UseFont = true;
        }

        #region 权限控制
        /// <summary>
        /// Only stored; nothing here reads it.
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
                // Example: Enabled=false then ZdyRight=true still leaves the container disabled,
                // since both flags must be true.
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
            // Reached only through a PhisSplitContainerControl reference. Setting Enabled through
            // a base type changes base.Enabled directly, and the next setZdyEnable call overwrites
            // that value.
            set
            {
                // Fires before the flag changes, and even when the value is the same.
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
            // Reads the combined state rather than _ZdyEnabled.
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
