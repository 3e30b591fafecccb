/*
 * Supplies the provider's command, command text frame and parameters frame to the shared command
 * editor, which builds its form from these three factory methods.
 */
using System.Data;
using Devart.Common.Design;

namespace Devart.Data.QuickBooks.Design
{
	internal class QuickBooksCommandEditorForm : CommandEditorForm
	{
		public QuickBooksCommandEditorForm()
		{
			Name = "QuickBooksCommandEditorForm";
			Text = "QuickBooksCommand Editor";
		}

		protected override IDbCommand CreateCommand()
		{
			return new QuickBooksCommand();
		}

		protected override CommandTextFrame CreateCommandTextFrame()
		{
			return new QuickBooksCommandTextFrame();
		}

		protected override ParametersFrame CreateParametersFrame()
		{
			return new QuickBooksParametersFrame();
		}
	}
}
