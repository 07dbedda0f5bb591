/*
 * Subclasses the DevExpress spin editor so it accepts null input, disables the IME, uses a fixed
 * 11.25-point font, and turns blank entry into DBNull. When focus leaves, empty text or a lone
 * decimal point becomes DBNull.Value instead of a number, and ZdyClearValue does the same on
 * demand. Min, max and read-only are exposed as designer properties over the editor's Properties.
 * Enabling is gated as the AND of ZdyRight and the value last set through the hiding Enabled
 * property.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using DevExpress.XtraEditors;

namespace IxleVan.Common.PhisCtrl
{
    public class PhisSpinEdit : SpinEdit
    {
        private string _sZdyRightCode;
        private bool _ZdyRight = true;
        private bool _ZdyEnabled = true;
        public PhisSpinEdit():base()
        {
            this.ImeMode = System.Windows.Forms.ImeMode.Disable;
            // Lets the editor hold the DBNull value written on leave and by ZdyClearValue.
            this.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;

            this.Properties.Appearance.Font = new Font("宋体", 11.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
            this.Properties.Appearance.Options.UseFont = true;

            this.Leave += new EventHandler(PhisSpinEdit_Leave);
        }
        
        private void PhisSpinEdit_Leave(object sender, EventArgs e)
        {
            // A lone "." has no numeric value, so it is cleared the same way as empty text; any
            // other text is left to the editor.
            if (this.Text == "" || this.Text == ".")
            {
                this.EditValue = System.DBNull.Value;
            }
        }

        #region "自定义属性"

        [Category("自定义属性"),Description("最大值")]
        public decimal ZdyMaxValue
        {
            get
            {
                return this.Properties.MaxValue;
            }
            set
            {
                this.Properties.MaxValue = value;
            }
        }

        [Category("自定义属性"), Description("最小值")]
        public decimal ZdyMinValue
        {
            get
            {
                return this.Properties.MinValue;
            }
            set
            {
                this.Properties.MinValue = value;
            }
        }
        
        [Category("自定义属性"), Description("是否只读"), DefaultValue(false)]
        public bool ZdyReadOnly
        {
            get
            {
                return this.Properties.ReadOnly;
            }
            set
            {
                this.Properties.ReadOnly = value;
            }
        }

        /// <summary>
        /// Unlike the combo box version, this clears unconditionally and stores DBNull rather than
        /// an empty string.
        /// </summary>
        public void ZdyClearValue()
        {
            this.Text = "";
            this.EditValue = System.DBNull.Value;
        }

        #region "权限控制属性及事件"

        [Category("自定义属性"), Description("控件权限控制代码"), DefaultValue("")]
        public string ZdyRightCode
        {
            get { return _sZdyRightCode; }
            set { _sZdyRightCode = value; }
        }

        [Category("自定义属性"), Description("控件权限控制"), DefaultValue(true)]
        public bool ZdyRight
        {
            get { return _ZdyRight; }
            set
            {
                _ZdyRight = value;
                setZdyEnable();
            }
        }

        protected void setZdyEnable()
        {
            // Rerun after either flag changes; changes to ZdyRight do not raise the permission
            // events, only assignments to Enabled do.
            base.Enabled = _ZdyRight && _ZdyEnabled;
        }
        
        [Category("自定义属性"), Description("是否可以使用，控件权限控制影响"), DefaultValue(true)]
        public new bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                if (ZdyRihgtChanging != null) ZdyRihgtChanging(this, new System.EventArgs());
                _ZdyEnabled = value;
                setZdyEnable();
                if (ZdyRihgtChanged != null) ZdyRihgtChanged(this, new System.EventArgs());
            }
        }

        [Category("自定义事件"), Description("控件权限发生变化后触发"), ToolboxItem(true), Browsable(true)]
        public event System.EventHandler ZdyRihgtChanged;

        [Category("自定义事件"), Description("控件权限发升变化前触发"), ToolboxItem(true), Browsable(true)]
        public event System.EventHandler ZdyRihgtChanging;

        #endregion

        #endregion
    }
}
