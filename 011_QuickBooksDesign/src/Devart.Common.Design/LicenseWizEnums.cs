/*
 * Three internal enumerations with ordinal member names and consecutive values from zero: eight,
 * three and five members.
 */
namespace Devart.Common.Design
{
	internal enum WizardStep
	{
		Value0 = 0,
		Value1 = 1,
		Value2 = 2,
		Value3 = 3,
		Value4 = 4,
		Value5 = 5,
		Value6 = 6,
		Value7 = 7,
	}

	internal enum LicenseFileKind
	{
		Value0 = 0,
		Value1 = 1,
		Value2 = 2,
	}

	internal enum ExecutableScope
	{
		Value0 = 0,
		Value1 = 1,
		Value2 = 2,
		Value3 = 3,
		Value4 = 4,
	}
}
