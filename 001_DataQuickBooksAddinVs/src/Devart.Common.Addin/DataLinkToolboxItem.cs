using System;
using System.Drawing.Design;

namespace Devart.Common.Addin
{
	// The Toolbox item of Devart.Data.DataLink: dropping it on a designer adds a DataLink component.
	[Serializable]
	internal class DataLinkToolboxItem : ToolboxItem
	{
		public DataLinkToolboxItem() :
			base(typeof(Devart.Data.DataLink))
		{
		}
	}
}
