/*
 * A DevExpress list box with a fixed appearance font that passes itself to
 * PhisCtrlPubMethod.SetImeHalf on focus entry. Its effective enabled state is the AND of the
 * ZdyRight permission flag and the caller's Enabled value. Only setting Enabled raises the before
 * and after change events.
 */
namespace IxleVan.Common.PhisCtrl
{
    using DevExpress.XtraEditors;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class PhisListBoxControl : ListBoxControl
    {
        public PhisListBoxControl()
        {
            base.Appearance.Font = new Font("宋体", 11.25f, FontStyle.Regular, GraphicsUnit.Point, 134);
            base.Appearance.Options.UseFont = true;
            base.Enter += PhisListBoxControl_Enter;
        }

        [Description("控件权限控制代码")]
        [Category("自定义属性")]
        [DefaultValue("")]
        public string ZdyRightCode
        {
            // Only stored; no state of this control depends on it.
            get { return _sZdyRightCode; }
            set { _sZdyRightCode = value; }
        }

        [Description("控件权限控制")]
        [DefaultValue(true)]
        [Category("自定义属性")]
        public bool ZdyRight
        {
            get { return _ZdyRight; }
            set
            {
                _ZdyRight = value;
                setZdyEnable();
            }
        }

        /// <summary>
        /// Both setters call this, so whichever flag changes last, the base state reflects both;
        /// for example, ZdyRight false keeps the list disabled after Enabled is set true.
        /// </summary>
        protected void setZdyEnable()
        {
            base.Enabled = _ZdyRight && _ZdyEnabled;
        }

        [Description("是否可以使用，控件权限控制影响")]
        [Category("自定义属性")]
        [DefaultValue(true)]
        public new bool Enabled
        {
            get { return base.Enabled; }
            set
            {
                EventHandler changing = ZdyRihgtChanging;
                if (changing != null)
                {
                    changing(this, new EventArgs());
                }
                // Stored before recomputing so setZdyEnable sees the new value; the changing
                // handlers have already run against the old base state.
                _ZdyEnabled = value;
                setZdyEnable();
                EventHandler changed = ZdyRihgtChanged;
                if (changed != null)
                {
                    changed(this, new EventArgs());
                }
            }
        }

        [ToolboxItem(true)]
        [Category("自定义事件")]
        [Browsable(true)]
        [Description("控件权限发生变化后触发")]
        public event EventHandler ZdyRihgtChanged;

        [Category("自定义事件")]
        [Browsable(true)]
        [ToolboxItem(true)]
        [Description("控件权限发升变化前触发")]
        public event EventHandler ZdyRihgtChanging;

        private void PhisListBoxControl_Enter(object sender, EventArgs e)
        {
            PhisCtrlPubMethod.SetImeHalf(sender);
        }

        private bool _ZdyRight = true;

        private bool _ZdyEnabled = true;

        private string _sZdyRightCode;
    }
}
