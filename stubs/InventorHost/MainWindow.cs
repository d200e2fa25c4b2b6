// Part of the plain stand-in for the CAD host: its one main window. It shows the add-in's ribbon buttons, a status
// line and, while a pick runs, the list of entities the pick may choose with a "Fertig" button.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace InventorHost
{
    public class MainWindow : Form
    {
        readonly HostApplication app;
        public readonly FlowLayoutPanel Ribbon = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };
        public readonly ListBox PickList = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
        public readonly Button DoneButton = new Button { Text = "Fertig", Dock = DockStyle.Bottom };
        public readonly Label StatusLabel = new Label { Dock = DockStyle.Bottom, Height = 24, BorderStyle = BorderStyle.Fixed3D, TextAlign = ContentAlignment.MiddleLeft };
        readonly Panel pickPanel = new Panel { Dock = DockStyle.Fill, Visible = false };

        public MainWindow(HostApplication app)
        {
            this.app = app;
            Text = "InventorHost (Stand-in)";
            ClientSize = new Size(640, 420);
            // The add-in places its forms from the view's Top/Left (which are the main window's), 100 px to the left.
            StartPosition = FormStartPosition.Manual;
            Location = new Point(300, 40);
            KeyPreview = true;
            pickPanel.Controls.Add(PickList);
            pickPanel.Controls.Add(DoneButton);
            Controls.Add(pickPanel);
            Controls.Add(StatusLabel);
            Controls.Add(Ribbon);
            DoneButton.Click += (s, e) => Done();
            PickList.MouseClick += (s, e) => { int i = PickList.IndexFromPoint(e.Location); if (i >= 0) Pick(i); };
            PickList.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter && PickList.SelectedIndex >= 0) Pick(PickList.SelectedIndex); };
            KeyUp += (s, e) => { if (e.KeyCode == Keys.Escape) Escape(); };
            FormClosed += (s, e) => app.Shutdown();
        }

        // The ribbon button with this text, or null.
        public Button RibbonButton(string text) { return Ribbon.Controls.OfType<Button>().FirstOrDefault(b => b.Text == text); }

        // Rebuilds the ribbon from the buttons on every panel.
        public void RefreshButtons()
        {
            foreach (Control c in Ribbon.Controls.Cast<Control>().ToList()) c.Dispose();
            foreach (var panel in app.UserInterfaceManager.Panels)
                foreach (var def in panel.CommandControls.Buttons)
                {
                    var b = new Button { Text = def.DisplayName, Tag = Tuple.Create(panel, def), AutoSize = true };
                    b.Click += (s, e) => def.Execute();
                    Ribbon.Controls.Add(b);
                }
            UpdateButtons();
        }

        // Enables the buttons as their definitions say; shown are only the panels of the ribbon that matches the
        // active document ("Assembly", "Part", or "ZeroDoc" while none is open), as the real host shows one ribbon.
        public void UpdateButtons()
        {
            var doc = app.Documents.Active as HostDocumentBase;
            string ribbon = doc == null ? "ZeroDoc" : doc.IsAssembly ? "Assembly" : "Part";
            foreach (Button b in Ribbon.Controls)
            {
                var on = (Tuple<HostRibbonPanel, HostButtonDefinition>)b.Tag;
                b.Enabled = on.Item2.Enabled;
                b.Visible = on.Item1.Ribbon == ribbon;
            }
        }

        public void UpdateStatus()
        {
            var pick = app.CommandManager.Active;
            StatusLabel.Text = pick != null && pick.StatusBarText != null ? pick.StatusBarText : app.LastStatus;
        }

        public void ShowPick(HostInteractionEvents pick)
        {
            PickList.Items.Clear();
            if (app.Documents.Active != null)
                foreach (var entity in HostDocuments.Selectables(app.Documents.Active))
                    if (pick.SelectEvents.Passes(entity)) PickList.Items.Add(entity);
            pickPanel.Visible = true;
            UpdateStatus();
        }

        public void HidePick()
        {
            pickPanel.Visible = false;
            PickList.Items.Clear();
            UpdateStatus();
        }

        // Chooses entry index (0-based) of the pick list.
        public void Pick(int index)
        {
            var pick = app.CommandManager.Active;
            if (pick != null) pick.SelectEvents.Choose(PickList.Items[index]);
        }

        public void Done() { app.CommandManager.ControlDefinitions["AppContinueCmd"].Execute(); }

        // Esc: key 27 to the pick, then the pick ends as the real host ends a command on Esc.
        public void Escape()
        {
            var pick = app.CommandManager.Active;
            if (pick == null) return;
            pick.KeyboardEvents.FireKeyUp(27);
            app.CommandManager.Terminate();
        }
    }
}
