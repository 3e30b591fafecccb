/*
 * Implements ICryptoTransform over a BlockCipher held in a protected field shared with subclasses.
 * Subclasses override TransformBlock and call ValidateBuffers first. TransformFinalBlock allocates
 * an output array of exactly inputCount bytes and routes it through that same TransformBlock. Both
 * block sizes come from engine.BlockSize, which is in bits, so a 128-bit engine reports 16 bytes
 * for input and output.
 */
using System;
using System.Security.Cryptography;
namespace Devart.Cryptography
{
    internal abstract partial class CipherTransformBase : ICryptoTransform, IDisposable
    {
        protected BlockCipher engine;
        public CipherTransformBase(BlockCipher cipher)
        {
            this.engine = cipher;
        }
        /// <summary>
        /// This base version writes nothing and returns 0, so TransformFinalBlock then returns a
        /// zero-filled array.
        /// </summary>
        public virtual int TransformBlock(byte[] inputBuffer, int inputOffset, int inputCount, byte[] outputBuffer, int outputOffset)
        {
            return 0;
        }
        public virtual byte[] TransformFinalBlock(byte[] inputBuffer, int inputOffset, int inputCount)
        {
            byte[] output = new byte[inputCount];
            // Empty input returns early because validation would reject a zero count.
            if (inputCount == 0)
            {
                return output;
            }
            this.TransformBlock(inputBuffer, inputOffset, inputCount, output, 0);
            return output;
        }
        protected void ValidateBuffers(byte[] inputBuffer, int inputOffset, int inputCount, byte[] outputBuffer, int outputOffset)
        {
            if (inputBuffer == null)
            {
                throw new ArgumentNullException("inputBuffer");
            }
            if (outputBuffer == null)
            {
                throw new ArgumentNullException("outputBuffer");
            }
            if (inputOffset < 0)
            {
                throw new ArgumentOutOfRangeException("Negative offset is invalid");
            }
            // The count must be a positive multiple of the value from c(), so partial blocks are
            // rejected, including a short final block.
            if (inputCount <= 0 || inputCount % this.c() != 0 || inputCount > inputBuffer.Length)
            {
                throw new ArgumentException("Invalid input arguments");
            }
            // Ensures inputOffset plus inputCount fits the buffer: with length 32 and count 16,
            // offset 17 throws because 32 - 16 = 16 is less than 17.
            if (inputBuffer.Length - inputCount < inputOffset)
            {
                throw new ArgumentException("Input buffer doesn't contain enough data");
            }
        }
        public void Dispose()
        {
            this.engine = null;
        }
        bool ICryptoTransform.CanReuseTransform
        {
            get
            {
                return true;
            }
        }
        bool ICryptoTransform.CanTransformMultipleBlocks
        {
            get
            {
                return true;
            }
        }
        int ICryptoTransform.InputBlockSize
        {
            get
            {
                return this.engine.BlockSize / 8;
            }
        }
        int ICryptoTransform.OutputBlockSize
        {
            get
            {
                return this.engine.BlockSize / 8;
            }
        }
    }
}
