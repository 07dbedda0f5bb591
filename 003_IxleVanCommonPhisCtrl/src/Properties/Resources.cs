using System.Drawing;

namespace IxleVan.Common.PhisCtrl.Properties
{
    #region 资源
    /// <summary>
    /// The glyphs of the PhisPageSplit buttons. They are blank 16×16 placeholders.
    /// </summary>
    internal class Resources
    {
        /// <summary>首页</summary>
        internal static Bitmap PageSplitFirt { get { return new Bitmap(16, 16); } }

        /// <summary>上页</summary>
        internal static Bitmap PageSplitPrior { get { return new Bitmap(16, 16); } }

        /// <summary>下页</summary>
        internal static Bitmap PageSplitNext { get { return new Bitmap(16, 16); } }

        /// <summary>末页</summary>
        internal static Bitmap PageSplitLast { get { return new Bitmap(16, 16); } }

        /// <summary>转入</summary>
        internal static Bitmap PageSplitGoto { get { return new Bitmap(16, 16); } }

        /// <summary>全部</summary>
        internal static Bitmap PageSplitAll { get { return new Bitmap(16, 16); } }
    }
    #endregion
}
