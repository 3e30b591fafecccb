/*
 * Passes a BlockCipher through ICryptoTransform. Each TransformBlock call validates its arguments
 * in the base class and then hands the whole span to the cipher's c method in one call.
 */
namespace Devart.Cryptography
{
	using System.Security.Cryptography;

	#region ModeTransformOne
	internal sealed class ModeTransformOne : BlockTransformBase
	{	
		#region Constructors
		public ModeTransformOne(BlockCipher cipher)
			: base(cipher)
		{
		}
		#endregion

		public override int TransformBlock(byte[] inputBuffer, int inputOffset, int inputCount, byte[] outputBuffer, int outputOffset)
		{
			ValidateTransformArgs(inputBuffer, inputOffset, inputCount, outputBuffer, outputOffset);
			Cipher.c(inputBuffer, inputOffset, inputCount, outputBuffer, outputOffset);
			// The return value is always inputCount, whatever the cipher call did.
			return inputCount;
		}

	}
	#endregion
}
