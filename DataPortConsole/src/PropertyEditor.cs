/*
 * Wraps a PropertyGrid that fills a dockable pane; callers push objects in through write-only
 * setters, and with HideOnClose set, closing the pane only hides it.
 */
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace DataPortConsole
{
    /// <summary>
    /// Docked pane that shows the properties of the object selected in the explorer or in a
    /// document; edits go straight to the object's setters.
    /// </summary>
    public class PropertyEditor : DockContent
    {
        private PropertyGrid gridProperties;

        public PropertyEditor()
        {
            InitializeComponent();
        }

        public object SelectedObject
        {
            set { gridProperties.SelectedObject = value; }
        }

        /// <summary>
        /// With several objects, the grid shows only the properties they share.
        /// </summary>
        public object[] SelectedObjects
        {
            set { gridProperties.SelectedObjects = value; }
        }

        private void InitializeComponent()
        {
            this.gridProperties = new System.Windows.Forms.PropertyGrid();
            this.SuspendLayout();
            // 
            // gridProperties
            // 
            this.gridProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridProperties.Location = new System.Drawing.Point(0, 0);
            this.gridProperties.Name = "gridProperties";
            this.gridProperties.Size = new System.Drawing.Size(250, 400);
            this.gridProperties.TabIndex = 0;
            // 
            // PropertyEditor
            // 
            this.ClientSize = new System.Drawing.Size(250, 400);
            this.Controls.Add(this.gridProperties);
            this.DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)((((WeifenLuo.WinFormsUI.Docking.DockAreas.Float | WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft)
                        | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight)
                        | WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom)));
            this.HideOnClose = true;
            this.Name = "PropertyEditor";
            this.TabText = "Properties";
            this.Text = "Properties";
            this.ResumeLayout(false);
        }
    }
}
