using System.Windows.Forms;

using DataPortConsole.Database.Properties;

namespace DataPortConsole.Database.TreeNodes
{
  /// <summary>
  /// Explorer node of a diagram; its label follows the diagram's name when it is renamed in the
  /// property pane.
  /// </summary>
  public class DiagramTreeNode : TreeNode
  {
    public DiagramTreeNode(DiagramProperties diagProps, int iImage, int iSelectedImage)
      : base(diagProps.Name, iImage, iSelectedImage)
    {
      diagProps.Changed += new DiagramPropertiesChangedHandler(diagProps_Changed);
    }

    void diagProps_Changed(DiagramProperties diagProps)
    {
      this.Text = diagProps.Name;
    }
  }
}
