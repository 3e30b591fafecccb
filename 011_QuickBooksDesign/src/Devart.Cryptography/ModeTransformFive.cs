/*
 * Passes a BlockCipher through ICryptoTransform. Each TransformBlock call validates its arguments
 * in the base class and then hands the whole span to the cipher's f method in one call.
 */
namespace Devart.Cryptography
{
	using System.Security.Cryptography;

	#region ModeTransformFive
	internal sealed class ModeTransformFive : BlockTransformBase
	{	
		#region Constructors
		public ModeTransformFive(BlockCipher cipher)
			: base(cipher)
		{
		}
		#endregion

		public override int TransformBlock(byte[] inputBuffer, int inputOffset, int inputCount, byte[] outputBuffer, int outputOffset)
		{
			ValidateTransformArgs(inputBuffer, inputOffset, inputCount, outputBuffer, outputOffset);
			Cipher.f(inputBuffer, inputOffset, inputCount, outputBuffer, outputOffset);
			// The return value is always inputCount, whatever the cipher call did.
			return inputCount;
		}

	}
	#endregion
}
