/*
 * Drives the part wizard from the host's ShellPart ribbon button into frmPrepare and tests the
 * plane pick that btnSelFace starts. It checks what the pick list offers and which face the form
 * keeps in oFacePlanar. It then checks that ending the pick with Done or with Escape clears the
 * stored face and work plane and hides the shaft button again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using InventorHost;
using Xunit;

namespace ShellPart.Tests
{
    // The wizard's first step: frmPrepare, and the picks it starts in the host window.
    public class PrepareTests
    {
        [Fact]
        public void PlanePickChoosesOnePlanarEntityOrEndsEmptyOnDoneAndEsc()
        {
            Driver.Run(Driver.CopyModel(), app =>
            {
                app.MainWindow.RibbonButton("ShellPart").PerformClick();
                var wizard = Driver.Open<frmShellPart>().Single();
                Driver.Click(wizard, "btnStart");
                var prep = Driver.Open<frmPrepare>().Single();
                Assert.True(prep.Visible);
                Assert.False(wizard.Visible);
                var shaft = Driver.Find<Button>(prep, "btnSelShaft");

                List<object> listed = null;
                // The handler copies the whole pick list before choosing the first face in it, so
                // the asserts below can check every offered entity and the one the form stored.
                Driver.WhenPicking(app, w => { listed = w.PickList.Items.Cast<object>().ToList(); w.Pick(listed.FindIndex(e => e is Inventor.Face)); });
                Driver.Click(prep, "btnSelFace");
                // Every entry offered is either a work plane or a face whose geometry is a plane;
                // no other kind of face reaches the list.
                Assert.All(listed, e => Assert.True(e is Inventor.WorkPlane || ((Inventor.Face)e).Geometry is Inventor.Plane, e.ToString()));
                Assert.Contains(listed, e => e is Inventor.WorkPlane);
                Assert.Same(listed.First(e => e is Inventor.Face), Driver.Field<Inventor.Face>(prep, "oFacePlanar"));
                Assert.True(shaft.Visible);
                Assert.Null(app.CommandManager.Active);

                // Before each ending the shaft button is forced visible, so the assert that finds
                // it hidden proves that the ending hid it.
                foreach (Action<MainWindow> end in new Action<MainWindow>[] { w => w.Done(), w => w.Escape() })
                {
                    shaft.Visible = true;
                    Driver.WhenPicking(app, end);
                    Driver.Click(prep, "btnSelFace");
                    Assert.Null(Driver.Field<Inventor.Face>(prep, "oFacePlanar"));
                    Assert.Null(Driver.Field<Inventor.WorkPlane>(prep, "oWP_L"));
                    Assert.False(shaft.Visible);
                    Assert.Null(app.CommandManager.Active);
                }
            });
        }
    }
}
