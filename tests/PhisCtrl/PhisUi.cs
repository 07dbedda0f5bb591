using System;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Tests.PhisCtrl
{
    /// <summary>
    /// Input as the message loop delivers it, and the shared checks of the Phis tests.
    /// </summary>
    internal static class PhisUi
    {
        /// <summary>A key press as WinForms raises it: PreviewKeyDown, then KeyDown.</summary>
        public static void Press(Control control, Keys key)
        {
            Invoke(control, "OnPreviewKeyDown", new PreviewKeyDownEventArgs(key));
            Invoke(control, "OnKeyDown", new KeyEventArgs(key));
        }

        /// <summary>A mouse click on the control.</summary>
        public static void Click(Control control)
        {
            Invoke(control, "OnClick", EventArgs.Empty);
        }

        private static void Invoke(Control control, string name, EventArgs e)
        {
            MethodInfo method = control.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null);
            method.Invoke(control, new object[] { e });
        }

        /// <summary>A code/name/pinyin table.</summary>
        public static DataTable Table(params string[] rows)
        {
            DataTable table = new DataTable();
            table.Columns.Add("dm");
            table.Columns.Add("mc");
            table.Columns.Add("pym");
            foreach (string row in rows) table.Rows.Add(row.Split(','));
            return table;
        }

        /// <summary>The controls' font: 宋体 11.25 pt with GDI charset 134.</summary>
        public static void AssertSongTi(Font font)
        {
            Assert.Equal(11.25f, font.SizeInPoints);
            Assert.Equal(134, font.GdiCharSet);
        }

        /// <summary>The control of type T in the drop-down window that is showing.</summary>
        public static T Popup<T>() where T : Control
        {
            foreach (Form form in Application.OpenForms)
            {
                T found = form.Visible && form.FormBorderStyle == FormBorderStyle.None ? Find<T>(form) : null;
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>The first control of type T under parent, searched depth first.</summary>
        public static T Find<T>(Control parent, string name = null) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                T found = child as T;
                if (found != null && (name == null || child.Name == name)) return found;
                found = Find<T>(child, name);
                if (found != null) return found;
            }
            return null;
        }
    }
}
