using System;
using System.Data.Common;

namespace Devart.Common
{
	// The base of the provider's parameters: a DbParameter that can be copied.
	public abstract class DbParameterBase : DbParameter, ICloneable
	{
		object ICloneable.Clone()
		{
			return MemberwiseClone();
		}
	}
}
