/*
 * Adapts a BlockCipher to ICryptoTransform for the ModeTransform subclasses, which override
 * TransformBlock. Block sizes are taken from the cipher. Both block-size properties return
 * BlockSize divided by 8, so a cipher reporting 128 uses 16-byte blocks. ValidateTransformArgs
 * holds the shared argument checks.
 */
namespace Devart.Cryptography
{
	using System;
	using System.Security.Cryptography;

	#region BlockTransformBase
	internal abstract partial class BlockTransformBase : ICryptoTransform
	{
		protected BlockCipher Cipher;

		public BlockTransformBase(BlockCipher cipher)
		{
			Cipher = cipher;
		}

		#region ICryptoTransform Members
		public virtual int TransformBlock(byte[] inputBuffer, int inputOffset, int inputCount, byte[] outputBuffer, int outputOffset)
		{
			// Writes nothing and reports zero bytes processed. Real work happens only in subclass
			// overrides.
			return 0;
		}

		public virtual byte[] TransformFinalBlock(byte[] inputBuffer, int inputOffset, int inputCount)
		{
			// The output array has exactly inputCount bytes. Because the call is virtual, an
			// override's validation also applies here, so a zero-length or non-multiple count is
			// rejected in those subclasses.
			byte[] result = new byte[inputCount];
			this.TransformBlock(inputBuffer, inputOffset, inputCount, result, 0);
			return result;
		}

		bool ICryptoTransform.CanReuseTransform
		{
			get { return true; }
		}

		bool ICryptoTransform.CanTransformMultipleBlocks
		{
			get { return true; }
		}

		int ICryptoTransform.InputBlockSize
		{
			get { return Cipher.BlockSize/8; }
		}

		int ICryptoTransform.OutputBlockSize
		{
			get { return Cipher.BlockSize/8; }
		}
		#endregion

		/// <summary>
		/// The checks run in this order: null buffers, then a negative offset, then a count that
		/// must be positive, a multiple of c() and no larger than the buffer, then offset plus
		/// count within the buffer. For example, a length of 32 with count 16 and offset 20 fails
		/// the last check, since 32 - 16 = 16 &lt; 20.
		/// </summary>
		protected void ValidateTransformArgs(byte[] inputBuffer, int inputOffset, int inputCount,
			byte[] outputBuffer, int outputOffset)
		{
			if (inputBuffer == null)
				throw new ArgumentNullException("inputBuffer");
			if (outputBuffer == null)
				throw new ArgumentNullException("outputBuffer");
			if (inputOffset < 0)
				throw new ArgumentOutOfRangeException("Negative offset is invalid");
			if (inputCount <= 0 || inputCount % c() != 0 || inputCount > inputBuffer.Length)
				throw new ArgumentException("Invalid input arguments");
			if ((inputBuffer.Length - inputCount) < inputOffset)
				throw new ArgumentException("Input buffer doesn't contain enough data");
		}

		/// <summary>
		/// After Dispose, Cipher is null, so the block-size properties and every TransformBlock
		/// override throw NullReferenceException.
		/// </summary>
		public void Dispose()
		{
			Cipher = null;
		}
	}
	#endregion
}
