/*
 * Subclasses the DevExpress grid to set a fixed 11.25-point font, pass the control to the shared
 * IME helper on every focus entry, and gate enabling by permission. The effective enabled state is
 * the AND of ZdyRight and the value last set through the hiding Enabled property. Setting Enabled
 * raises ZdyRihgtChanging before and ZdyRihgtChanged after, while setting ZdyRight raises neither.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraGrid;

namespace IxleVan.Common.PhisCtrl
{
    public class PhisGridControl : GridControl 
    {
        private string _sZdyRightCode;
        private bool _ZdyRight = true;
        private bool _ZdyEnabled = true; 

        public PhisGridControl()
            : base()
        {
            this.Font = new System.Drawing.Font("宋体", 11.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)134);
            this.Enter += new EventHandler(PhisGridControl_Enter);
        }

        /// <summary>
        /// 鉴别控件内容输入法状态
        /// </summary>
        /// <param name="sender">控件内容</param>
        /// <param name="e"></param>
        private void PhisGridControl_Enter(object sender, EventArgs e)
        {
            PhisCtrlPubMethod.SetImeHalf(sender);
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
            // Both flags start true, so the grid stays enabled until either one is cleared. For
            // example, Enabled=false followed by ZdyRight=true still leaves it disabled.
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
    }
}
