/*
 * An abstract base component with no members of its own.
 */
using System.ComponentModel;

namespace Devart.Common
{
	public abstract class DbMonitor : Component
	{
	}
}
