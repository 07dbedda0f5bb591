/*
 * A DevExpress button with a fixed 宋体 11.25pt font whose effective enabled state is the AND of two
 * flags: ZdyRight, and the value last given to the hiding Enabled property. Both setters store
 * their flag and then call setZdyEnable. Only the Enabled setter raises the ZdyRihgtChanging and
 * ZdyRihgtChanged events.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
namespace IxleVan.Common.PhisCtrl
{
    /// <summary>
    /// 按钮控件
    /// </summary>
    public class PhisButton : DevExpress.XtraEditors.SimpleButton
    {
        public PhisButton()
        {
            this.Appearance.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Appearance.Options.UseFont = true;
        }



        #region 权限控制

        /// <summary>
        /// Only stored here; no code in this class reads it.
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
                setZdyEnable();
            }
            get { return _ZdyRight; }
        }
        //因为窗体初始化时控件权限Enable会覆盖EnableZdy
        protected void setZdyEnable()
        {
            // Both flags start true. Example: ZdyRight false with Enabled true gives false, and
            // setting ZdyRight back to true restores the enabled state.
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
            // Enabled is declared with new, so assigning it through a Control or base DevExpress
            // reference skips this setter. That assignment sets base.Enabled without updating
            // either flag.
            set
            {
                // Raised before the flag is stored, so handlers see the old state. It fires even
                // when the value is unchanged.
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
            // Returns the combined state, so it can read false right after Enabled=true.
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
