/*
 * Sets up the base editor with a tree-view control and records QuickBooksCommand as the parent
 * component type it edits.
 */
using System.Windows.Forms;
using Devart.Common;
using Devart.Common.Design;

namespace Devart.Data.QuickBooks.Design
{
  public class QuickBooksCommandEditor : ParentTypeEditor
  {
    public QuickBooksCommandEditor() : base ( new TreeViewControl(true) ) {
      parentComponentType = typeof(QuickBooksCommand);
    }
  }
}
