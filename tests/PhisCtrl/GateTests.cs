/*
 * Checks the permission gate that every Phis control shares. The gate is made of a Phis-declared
 * Enabled that holds the requested state, a ZdyRight permission, and the changing and changed
 * events. Members are reached through reflection on each control's own class, so Enabled resolves
 * to the Phis property rather than the one Control declares.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using IxleVan.Common.PhisCtrl;
using Tests.Support;
using Xunit;

namespace Tests.PhisCtrl
{
    public class GateTests
    {
        /// <summary>Every control that carries the permission gate.</summary>
        private static Control[] All()
        {
            // The list holds 24 controls. The caller builds them inside UiThread.Run, so they
            // belong to the UI thread.
            return new Control[]
            {
                new PhisTextEdit(), new PhisMemoEdit(), new PhisNumberEdit(), new PhisSpinEdit(), new PhisComboBoxEdit(),
                new PhisComboBoxList(), new PhisLookupEdit(), new PhisRadioGroup(), new PhisPopMultiSelect(), new PhisPopShowList(),
                new PhisCheckEdit(), new PhisPanel(), new PhisGroupControl(), new PhisScrollableControl(), new PhisSplitContainerControl(),
                new PhisSplitterControl(), new PhisTabControl(), new PhisLabel(), new PhisButton(), new PhisPictureEdit(),
                new PhisProgressBarControl(), new PhisGridControl(), new PhisTreeList(), new PhisListBoxControl()
            };
        }

        /// <summary>Reads or sets a member the Phis class itself declares (its Enabled hides Control's).</summary>
        private static object Get(Control control, string name)
        {
            // DeclaredOnly limits the search to the runtime class itself. Each tested class must
            // therefore declare the property, or GetProperty returns null and this line throws.
            return control.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).GetValue(control);
        }

        private static void Set(Control control, string name, object value)
        {
            control.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).SetValue(control, value);
        }

        [Fact]
        public void EnabledIsTheRequestAndThePermissionAndRaisesBothEventsOnEverySet()
        {
            Control[] controls = UiThread.Run(() => All());
            Form form = UiThread.Show(controls);
            UiThread.Run(() =>
            {
                foreach (Control control in controls)
                {
                    string name = control.GetType().Name;
                    List<string> log = new List<string>();
                    // The events are bound by name, and each handler logs the Phis Enabled value
                    // that holds when it fires.
                    control.GetType().GetEvent("ZdyRihgtChanging").AddEventHandler(control, new EventHandler((s, e) => log.Add("changing:" + Get(control, "Enabled"))));
                    control.GetType().GetEvent("ZdyRihgtChanged").AddEventHandler(control, new EventHandler((s, e) => log.Add("changed:" + Get(control, "Enabled"))));
                    Set(control, "ZdyRightCode", "R01");
                    Assert.Equal("R01", Get(control, "ZdyRightCode"));

                    Set(control, "Enabled", false);
                    // The changing event sees the old value True, and the changed event sees the
                    // new value False.
                    Assert.Equal(new[] { "changing:True", "changed:False" }, log);
                    Assert.False(control.Enabled, name);
                    Set(control, "Enabled", true);
                    Assert.True(control.Enabled, name);

                    log.Clear();
                    // Withdrawing permission disables the control without raising either event.
                    Set(control, "ZdyRight", false);
                    Assert.False(control.Enabled, name);
                    Assert.Empty(log);
                    Set(control, "Enabled", true);
                    // With permission off, a request for true still reads false, yet both events
                    // fire. The effective state is therefore the request AND the permission.
                    Assert.Equal(false, Get(control, "Enabled"));
                    Assert.Equal(2, log.Count);
                    // Restoring permission re-enables the control at once, because the stored
                    // request is true.
                    Set(control, "ZdyRight", true);
                    Assert.True(control.Enabled, name);
                }
                form.Close();
            });
        }
    }
}
