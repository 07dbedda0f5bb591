/*
 * A DevExpress check box that starts with an empty edit value and a fixed font, passes itself to
 * PhisCtrlPubMethod.SetImeHalf whenever focus enters, and gates its enabled state on two flags.
 * The control is usable only when both the permission flag set through ZdyRight and the caller's
 * flag set through the hidden Enabled are true. Only the Enabled setter raises the before and
 * after change events.
 */
namespace IxleVan.Common.PhisCtrl
{
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Repository;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class PhisCheckEdit : CheckEdit
    {
        public PhisCheckEdit()
        {
            base.EditValue = "";
            base.Properties.Appearance.Font = new Font("宋体", 11.25f, FontStyle.Regular, GraphicsUnit.Point, 134);
            base.Properties.Appearance.Options.UseFont = true;
            Enter += PhisCheckEdit_Enter;
        }

        [DefaultValue(false)]
        [Description("是否只读")]
        [Category("自定义属性")]
        public bool ZdyReadOnly
        {
            get { return base.Properties.ReadOnly; }
            set { base.Properties.ReadOnly = value; }
        }

        [DefaultValue("")]
        [Category("自定义属性")]
        [Description("控件权限控制代码")]
        public string ZdyRightCode
        {
            get { return _sZdyRightCode; }
            set { _sZdyRightCode = value; }
        }

        [Category("自定义属性")]
        [DefaultValue(true)]
        [Description("控件权限控制")]
        public bool ZdyRight
        {
            get { return _ZdyRight; }
            set
            {
                _ZdyRight = value;
                // Recomputes the effective state at once; unlike the Enabled setter, this raises
                // neither ZdyRihgtChanging nor ZdyRihgtChanged.
                setZdyEnable();
            }
        }

        /// <summary>
        /// Both flags must be true: ZdyRight false with Enabled true leaves the control disabled,
        /// and the Enabled getter then reports false.
        /// </summary>
        protected void setZdyEnable()
        {
            base.Enabled = _ZdyRight && _ZdyEnabled;
        }

        /// <summary>
        /// Hides the base property, so a caller holding a Control or CheckEdit reference sets the
        /// base value directly and skips both events and the stored flag.
        /// </summary>
        [Category("自定义属性")]
        [DefaultValue(true)]
        [Description("是否可以使用，控件权限控制影响")]
        public new bool Enabled
        {
            get { return base.Enabled; }
            set
            {
                // The events fire on every set, even when the value does not change.
                EventHandler changing = ZdyRihgtChanging;
                if (changing != null)
                {
                    changing(this, new EventArgs());
                }
                _ZdyEnabled = value;
                setZdyEnable();
                EventHandler changed = ZdyRihgtChanged;
                if (changed != null)
                {
                    changed(this, new EventArgs());
                }
            }
        }

        [Description("控件权限发生变化后触发")]
        [ToolboxItem(true)]
        [Category("自定义事件")]
        [Browsable(true)]
        public event EventHandler ZdyRihgtChanged;

        [Browsable(true)]
        [Category("自定义事件")]
        [Description("控件权限发升变化前触发")]
        [ToolboxItem(true)]
        public event EventHandler ZdyRihgtChanging;

        private void PhisCheckEdit_Enter(object sender, EventArgs e)
        {
            PhisCtrlPubMethod.SetImeHalf(sender);
        }

        private bool _ZdyRight = true;

        private bool _ZdyEnabled = true;

        private string _sZdyRightCode;
    }
}
