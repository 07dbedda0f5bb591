/*
 * Four DevExpress control subclasses share one permission gate. Each keeps two flags, one set
 * through ZdyRight and one through the hidden Enabled property, and writes their AND into
 * base.Enabled, so the control is usable only when both flags allow it. Setting Enabled raises
 * ZdyRihgtChanging before the flag changes and ZdyRihgtChanged after it, while setting ZdyRight
 * raises neither event. ZdyRightCode is only stored here. The number editor builds a regex mask
 * from its digit counts and swaps empty input for DBNull, and the memo editor calls
 * PhisCtrlPubMethod.SetImeHalf whenever it is entered.
 */
#pragma warning disable 1591

namespace IxleVan.Common.PhisCtrl
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data.Common;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Runtime.CompilerServices;
    using System.Security.Permissions;
    using System.Windows.Forms;

    using DevExpress.Accessibility;
    using DevExpress.Utils;
    using DevExpress.XtraEditors.Registrator;
    using DevExpress.XtraEditors.Mask;

    /// <summary>
    /// Numeric editor whose accepted text is limited by a regex mask built from _IntegerLen and
    /// _DecimalLen, and whose empty state is DBNull rather than zero.
    /// </summary>
    public class PhisNumberEdit : DevExpress.XtraEditors.SpinEdit
    {
        /// <summary>
        /// Largest number of digits allowed before the decimal point. The default of 4 matches the
        /// constructor's initial mask and its MaxValue of 9999.
        /// </summary>
        private short _IntegerLen = 4;
        /// <summary>
        /// Digits allowed after the point. With 0, the fraction group \d{0,0} accepts a bare "."
        /// but no digits after it.
        /// </summary>
        private short _DecimalLen = 0;
        /// <summary>
        /// Together with _ZdyEnabled this feeds setZdyEnable, and base.Enabled is true only while
        /// both flags are true.
        /// </summary>
        private bool _ZdyRight = true;
        private bool _ZdyEnabled = true;
        /// <summary>
        /// Only stored and returned through ZdyRightCode; nothing in this class reads it.
        /// </summary>
        private string _sZdyRightCode;

        /// <summary>
        /// Raised only from the Enabled setter, never from ZdyRight.
        /// </summary>
        [Description("控件权限发生变化后触发"), Category("自定义事件"), ToolboxItem(true), Browsable(true)]
        public event EventHandler ZdyRihgtChanged;

        [Description("控件权限发升变化前触发"), Category("自定义事件"), ToolboxItem(true), Browsable(true)]
        public event EventHandler ZdyRihgtChanging;

        public PhisNumberEdit()
        {
            this.ImeMode = System.Windows.Forms.ImeMode.Disable;
            // Null input must be allowed, because the Leave and Enter handlers and ZdyClearValue
            // all assign DBNull.Value to EditValue.
            this.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.Properties.Appearance.Font = new Font("宋体", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.Properties.Appearance.Options.UseFont = true;
            this.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Close, "", -1, true, false, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, null)});            
            // decimal(int[]) takes lo, mid, hi and flags words, so all zeros gives an increment of
            // 0 and a spin step leaves the value unchanged.
            this.Properties.Increment = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // Hard-coded to match the default lengths: an optional minus sign, up to 4 digits,
            // then an optional point with no digits. "-1234" passes, while "12345" and "1.5" do
            // not.
            this.Properties.Mask.EditMask = @"[-]?\d{0,4}(\.\d{0,0})?";
            this.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            // Reads as 9999 through the same int-array constructor. Changing ZdyIntegerLen later
            // does not update this value, so ZdyMaxValue has to be kept in step by hand.
            this.Properties.MaxValue = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.Leave +=new EventHandler(PhisNumberEdit_Leave);
            this.Enter += new EventHandler(PhisNumberEdit_Enter);
        }

        private void PhisNumberEdit_Leave(object sender, EventArgs e)
        {
            // Text that is empty, or a lone "." that the mask still accepts, becomes DBNull, so
            // the field stores no value instead of a parse of nothing. Both operands are plain
            // comparisons, so the non-short-circuit | gives the same result as ||.
            if (this.Text == "" | this.Text == ".")
            {
                this.EditValue = System.DBNull.Value; 
            }
        }
        
        public void PhisNumberEdit_Enter(object sender, EventArgs e)
        {
            // A zero value is cleared when focus arrives so the user types into an empty field.
            // SelectAll then selects whatever text is left.
            if (this.Value == 0)
            {
                this.EditValue = System.DBNull.Value;
            }
            this.SelectAll();
        }

        [Description("整数位数"), Category("自定义属性"), DefaultValue(4)]
        public short ZdyIntegerLen
        {
            get
            {
                return this._IntegerLen;
            }
            set
            {
                // Out-of-range lengths are replaced by 1, not clamped, so both 0 and 25 end up as
                // one integer digit.
                if ((value <= 0) || (value > 20))
                    value = 1;
                _IntegerLen = value;
                // The mask is rebuilt from both lengths on every set, so the two properties can be
                // assigned in either order. For example, lengths 6 and 2 give
                // [-]?\d{0,6}(\.\d{0,2})?.
                this.Properties.Mask.EditMask = @"[-]?\d{0," + _IntegerLen.ToString() + @"}(\.\d{0," + _DecimalLen.ToString() + @"})?";
            }
        }

        [Description("小数位数"), Category("自定义属性"), DefaultValue(0)]
        public short ZdyDecimalLen
        {
            get
            {
                return this._DecimalLen;
            }
            set
            {
                // Values outside 0..10 fall back to 0; for example, 11 becomes 0, leaving whole
                // numbers only.
                if ((value < 0) || (value > 10))
                    value = 0;
                _DecimalLen = value;
                this.Properties.Mask.EditMask = @"[-]?\d{0," + _IntegerLen.ToString() + @"}(\.\d{0," + _DecimalLen.ToString() + @"})?";
            }
        }

        /// <summary>
        /// Passes straight through to Properties.MaxValue and has no link to the digit counts in
        /// the mask.
        /// </summary>
        [Description("最大值"), Category("自定义属性"), DefaultValue(9999)] 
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

        [Description("最小值"), Category("自定义属性")]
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

        [Description("是否只读"), Category("自定义属性"), DefaultValue(false)]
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
        /// Clears the text first, then sets EditValue to DBNull, the same empty state that the
        /// Leave handler produces.
        /// </summary>
        public void ZdyClearValue()
        {
            this.Text = "";
            this.EditValue = System.DBNull.Value;
        }

        [Description("控件权限控制代码"), Category("自定义属性")]
        [DefaultValue("")]
        public string ZdyRightCode
        {
            get
            {
                return _sZdyRightCode;
            }
            set
            {
                _sZdyRightCode = value;
            }
        }


        /// <summary>
        /// Assigning this re-evaluates base.Enabled immediately but raises no Changing or Changed
        /// event.
        /// </summary>
        [Description("控件权限控制"), Category("自定义属性")]
        [DefaultValue(true)]
        public bool ZdyRight
        {
            get
            {
                return _ZdyRight;
            }
            set
            {
                _ZdyRight = value;
                setZdyEnable();
            }
        }

        /// <summary>
        /// Single place where base.Enabled is written. For example, ZdyRight false with Enabled set
        /// true still leaves the control disabled.
        /// </summary>
        protected void setZdyEnable()
        {
            base.Enabled = _ZdyRight & _ZdyEnabled;
        }

        [Description("是否可以使用，控件权限控制影响"), Category("自定义属性")]
        [DefaultValue(true)]
        public new bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                // Changing fires before _ZdyEnabled and base.Enabled are updated, so its handlers
                // still read the old state. Both events fire on every set, even when the value
                // does not change.
                if (this.ZdyRihgtChanging != null)
                    this.ZdyRihgtChanging(this, new EventArgs());
                _ZdyEnabled = value;
                setZdyEnable();
                if (this.ZdyRihgtChanged != null)
                    this.ZdyRihgtChanged(this, new EventArgs());
            }
        }
    }

    /// <summary>
    /// Panel that uses the same two-flag gate and events as the number editor and sets a fixed font
    /// on its appearance.
    /// </summary>
    public class PhisPanel : DevExpress.XtraEditors.PanelControl
    {
        private bool _ZdyRight = true;
        private bool _ZdyEnabled = true;
        private string _sZdyRightCode;

        [Description("控件权限发生变化后触发"), Category("自定义事件"), ToolboxItem(true), Browsable(true)]
        public event EventHandler ZdyRihgtChanged;

        [Description("控件权限发升变化前触发"), Category("自定义事件"), ToolboxItem(true), Browsable(true)]
        public event EventHandler ZdyRihgtChanging;

        public PhisPanel()
        {
           this.Appearance.Font = new Font("宋体", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
           this.Appearance.Options.UseFont = true;
        }

        [Description("控件权限控制代码"), Category("自定义属性")]
        [DefaultValue("")]
        public string ZdyRightCode
        {
            get
            {
                return _sZdyRightCode;
            }
            set
            {
                _sZdyRightCode = value;
            }
        }


        [Description("控件权限控制"), Category("自定义属性")]
        [DefaultValue(true)]
        public bool ZdyRight
        {
            get
            {
                return _ZdyRight;
            }
            set
            {
                // ZdyRight and Enabled each store only their own flag, so revoking the right and
                // re-enabling the panel still leaves it disabled until ZdyRight is true again.
                _ZdyRight = value;
                setZdyEnable();
            }
        }

        protected void setZdyEnable()
        {
            base.Enabled = _ZdyRight & _ZdyEnabled;
        }

        [Description("是否可以使用，控件权限控制影响"), Category("自定义属性")]
        [DefaultValue(true)]
        public new bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                if (this.ZdyRihgtChanging != null)
                    this.ZdyRihgtChanging(this, new EventArgs());
                _ZdyEnabled = value;
                setZdyEnable();
                if (this.ZdyRihgtChanged != null)
                    this.ZdyRihgtChanged(this, new EventArgs());
            }
        }
    }

    /// <summary>
    /// Group box with the same permission gate. It sets the font on both the body appearance and
    /// the caption appearance, because the caption has its own appearance object.
    /// </summary>
    public class PhisGroupControl : DevExpress.XtraEditors.GroupControl
    {
        private bool _ZdyRight = true;
        private bool _ZdyEnabled = true;
        private string _sZdyRightCode;

        [Description("控件权限发生变化后触发"), Category("自定义事件"), ToolboxItem(true), Browsable(true)]
        public event EventHandler ZdyRihgtChanged;

        [Description("控件权限发升变化前触发"), Category("自定义事件"), ToolboxItem(true), Browsable(true)]
        public event EventHandler ZdyRihgtChanging;

        /// <summary>
        /// Each appearance needs its UseFont option switched on, or the assigned font is not used.
        /// </summary>
        public PhisGroupControl()
        {
            this.Appearance.Font = new Font("宋体", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.Appearance.Options.UseFont = true;
            this.AppearanceCaption.Font = new Font("宋体", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.AppearanceCaption.Options.UseFont = true;
        }
 
        [Description("控件权限控制代码"), Category("自定义属性")]
        [DefaultValue("")]
        public string ZdyRightCode
        {
            get
            {
                return _sZdyRightCode;
            }
            set
            {
                _sZdyRightCode = value;
            }
        }


        [Description("控件权限控制"), Category("自定义属性")]
        [DefaultValue(true)]
        public bool ZdyRight
        {
            get
            {
                return _ZdyRight;
            }
            set
            {
                _ZdyRight = value;
                setZdyEnable();
            }
        }

        protected void setZdyEnable()
        {
            base.Enabled = _ZdyRight & _ZdyEnabled;
        }

        [Description("是否可以使用，控件权限控制影响"), Category("自定义属性")]
        [DefaultValue(true)]
        public new bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                if (this.ZdyRihgtChanging != null)
                    this.ZdyRihgtChanging(this, new EventArgs());
                _ZdyEnabled = value;
                setZdyEnable();
                if (this.ZdyRihgtChanged != null)
                    this.ZdyRihgtChanged(this, new EventArgs());
            }
        }
    }

    /// <summary>
    /// Multi-line text editor with the same permission gate. Its empty state is an empty string,
    /// not DBNull.
    /// </summary>
    public class PhisMemoEdit : DevExpress.XtraEditors.MemoEdit
    {
        private bool _ZdyRight = true;
        private bool _ZdyEnabled = true;
        private string _sZdyRightCode;

        [Description("控件权限发生变化后触发"), Category("自定义事件"), ToolboxItem(true), Browsable(true)]
        public event EventHandler ZdyRihgtChanged;

        [Description("控件权限发升变化前触发"), Category("自定义事件"), ToolboxItem(true), Browsable(true)]
        public event EventHandler ZdyRihgtChanging;

        public PhisMemoEdit()
        {
            // Starting EditValue at "" means the editor holds a string from construction onward
            // rather than null.
            this.EditValue = "";
            this.Properties.Appearance.Font = new Font("宋体", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.Properties.Appearance.Options.UseFont = true;
            this.Enter += new EventHandler(PhisMemoEdit_Enter);
        }

        /// <summary>
        /// Runs on every focus entry and passes the control itself on to the shared helper.
        /// </summary>
        private void PhisMemoEdit_Enter(object sender, EventArgs e)
        {
            PhisCtrlPubMethod.SetImeHalf(sender);
        }

        /// <summary>
        /// Passes straight through to Properties.MaxLength.
        /// </summary>
        [Description("最大输入长度"), Category("自定义属性"), DefaultValue(0)]
        public int ZdyMaxLength
        {
            get
            {
                return this.Properties.MaxLength;
            }
            set
            {
                this.Properties.MaxLength = value;
            }
        }

        [Description("是否只读"), Category("自定义属性"), DefaultValue(false)]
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
        /// Unlike PhisNumberEdit.ZdyClearValue, this resets to "" rather than DBNull, matching the
        /// value set in the constructor.
        /// </summary>
        public void ZdyClearValue()
        {
            this.Text = "";
            this.EditValue = "";
        }

        [Description("控件权限控制代码"), Category("自定义属性")]
        [DefaultValue("")]
        public string ZdyRightCode
        {
            get
            {
                return _sZdyRightCode;
            }
            set
            {
                _sZdyRightCode = value;
            }
        }


        [Description("控件权限控制"), Category("自定义属性")]
        [DefaultValue(true)]
        public bool ZdyRight
        {
            get
            {
                return _ZdyRight;
            }
            set
            {
                _ZdyRight = value;
                setZdyEnable();
            }
        }

        protected void setZdyEnable()
        {
            base.Enabled = _ZdyRight & _ZdyEnabled;
        }

        [Description("是否可以使用，控件权限控制影响"), Category("自定义属性")]
        [DefaultValue(true)]
        public new bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                if (this.ZdyRihgtChanging != null)
                    this.ZdyRihgtChanging(this, new EventArgs());
                _ZdyEnabled = value;
                setZdyEnable();
                if (this.ZdyRihgtChanged != null)
                    this.ZdyRihgtChanged(this, new EventArgs());
            }
        }
    }
}

#pragma warning restore 1591
