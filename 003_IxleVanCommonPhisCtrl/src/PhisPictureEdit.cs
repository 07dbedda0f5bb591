/*
 * A DevExpress picture editor with a 宋体 11.25pt font that, on each Enter, asks
 * PhisCtrlPubMethod.SetImeHalf to switch the input method to half-width shape. Its enabled state
 * is the AND of ZdyRight and the last value given to the hiding Enabled property. setZdyEnable
 * computes it after either setter stores its flag. ZdyReadOnly is separate and maps straight onto
 * Properties.ReadOnly.
 */
using System;
using System.ComponentModel;

using System.Windows.Forms;
namespace IxleVan.Common.PhisCtrl
{
    /// <summary>
    /// 图片控件
    /// </summary>
    public class PhisPictureEdit : DevExpress.XtraEditors.PictureEdit
    {
        public PhisPictureEdit()
        {

            this.Properties.Appearance.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Properties.Appearance.Options.UseFont = true;
            // The Enter event passes the editor itself as sender, which SetImeHalf needs to be a
            // Control.
            this.Enter += new System.EventHandler(this.PhisPictureEdit_Enter);
        }
        private void PhisPictureEdit_Enter(object sender, System.EventArgs e)
        {
            PhisCtrlPubMethod.SetImeHalf(sender);
        }

        #region 权限控制
        /// <summary>
        /// 控件只读
        /// </summary>
        [DefaultValue(false)]
        [Category("自定义属性")]
        [Description("是否只读")]
        public bool ZdyReadOnly
        {
            // No backing field: the value lives in the editor's Properties, so setting
            // Properties.ReadOnly directly is reflected here too.
            set { this.Properties.ReadOnly = value; }
            get { return this.Properties.ReadOnly; }
        }
        /// <summary>
        /// Stored only; this class never reads it.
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
            // Example: Enabled=true then ZdyRight=false gives false; setting ZdyRight=true again
            // gives true.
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
                // Handlers run before the flag changes, and on every assignment, even a repeat of
                // the same value.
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
            // Gives the combined result. Assigning Enabled through a base-type reference skips
            // this property and its flags.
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
