/*
 * A DevExpress splitter with a 宋体 11.25pt font whose enabled state requires both the ZdyRight
 * permission flag and the last value assigned to the hiding Enabled property. setZdyEnable
 * combines them, and the Enabled setter alone raises the two change events.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
namespace IxleVan.Common.PhisCtrl
{
    public class PhisSplitterControl : DevExpress.XtraEditors.SplitterControl

    {
        #region 权限控制
        public PhisSplitterControl()
        {
            this.Appearance.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Appearance.Options.UseFont = true;
        }
        /// <summary>
        /// Stored for other code; not read by this class.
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
                // Setting ZdyRight to false disables the splitter whatever Enabled holds; setting
                // it to true restores the last requested value.
                setZdyEnable();
            }
            get { return _ZdyRight; }
        }
        //因为窗体初始化时控件权限Enable会覆盖EnableZdy
        protected void setZdyEnable()
        {
            // Both flags start true, so the splitter begins enabled.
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
                // Handlers run before the new value is stored, on every assignment, even one that
                // repeats the current value.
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
            // Returns base.Enabled, so after ZdyRight=false and Enabled=true it reads false.
            // Assigning Enabled through a base-type reference skips this property.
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
