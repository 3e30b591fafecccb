/*
 * Wraps a BlockCipher as an ICryptoTransform whose block calls pass the base class checks and then
 * hand the whole span to the engine.
 */
namespace Devart.Cryptography
{
    internal sealed class CipherBlockTransform : CipherTransformBase
    {
        public CipherBlockTransform(BlockCipher cipher) : base(cipher)
        {
        }
        public override int TransformBlock(byte[] inputBuffer, int inputOffset, int inputCount, byte[] outputBuffer, int outputOffset)
        {
            this.ValidateBuffers(inputBuffer, inputOffset, inputCount, outputBuffer, outputOffset);
            base.engine.b(inputBuffer, inputOffset, inputCount, outputBuffer, outputOffset);
            // Output length always equals input length.
            return inputCount;
        }
    }
}
