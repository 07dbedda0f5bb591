/*
 * Wraps a DevExpress progress bar so that its real enabled state combines two flags, a permission
 * flag and a caller-set enabled flag. Both setters go through setZdyEnable, which writes their
 * logical AND to base.Enabled, so either flag being false disables the control.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using System.ComponentModel;

namespace IxleVan.Common.PhisCtrl
{
    public class PhisProgressBarControl : ProgressBarControl 
    {

        #region public
        public PhisProgressBarControl() {
            this.Properties.Appearance.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Properties.Appearance.Options.UseFont = true;
        }
        #endregion

        /// <summary>
        /// Only stored and returned; nothing in this class reads it.
        /// </summary>
        private string _sZdyRightCode;
        [Category("自定义属性"), Description("控件权限控制代码"), DefaultValue("")]
        public string ZdyRightCode
        {
            get { return this._sZdyRightCode; }
            set { this._sZdyRightCode = value; }
        }

        private bool _ZdyRight = true;
        ///<summary>
        ///控件权限控制
        ///</summary>
        [Category("自定义属性"), Description("控件权限控制"), DefaultValue(true)]
        public bool ZdyRight
        {
            get { return this._ZdyRight; }
            set
            {
                this._ZdyRight = value;
                this.setZdyEnable();
            }
        }

        protected void setZdyEnable()
        {
            // Example: with ZdyRight false, setting Enabled to true leaves base.Enabled false;
            // setting ZdyRight back to true then enables the control without assigning Enabled
            // again.
            base.Enabled = this._ZdyRight && this._ZdyEnabled;
        }

        private bool _ZdyEnabled = true;
        ///<summary>
        ///控件是否可用
        ///</summary>
        [Category("自定义属性"), Description("是否可以使用，控件权限控制影响"), DefaultValue(true)]
        public new bool Enabled
        {
            get
            {
                // Returns the combined state, so reading Enabled can give false right after it was
                // set to true.
                return base.Enabled;
            }
            set
            {
                // Both events fire on every assignment, even when the value is unchanged; changing
                // ZdyRight raises neither.
                ZdyRihgtChanging?.Invoke(this, new EventArgs());

                this._ZdyEnabled = value;
                setZdyEnable();

                ZdyRihgtChanged?.Invoke(this, new EventArgs());
            }
        }

        [Category("自定义事件"), Description("控件权限发升变化前触发"), ToolboxItem(true), Browsable(true)]
        public event EventHandler ZdyRihgtChanging;
        [Category("自定义事件"), Description("控件权限发生变化后触发"), ToolboxItem(true), Browsable(true)]
        public event EventHandler ZdyRihgtChanged;


    }
}
