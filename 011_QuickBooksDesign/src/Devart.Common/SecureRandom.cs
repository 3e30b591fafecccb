namespace Devart.Common
{
	using System;
	using System.Security.Cryptography;

	internal sealed class SecureRandom 
	{
		private RNGCryptoServiceProvider m_random = new RNGCryptoServiceProvider();
		private byte[] m_buffer = new byte[4];

		public SecureRandom()
		{
		}

		/// <summary>
		/// Generates integer type non-negative random number.
		/// </summary>
		/// <returns>Next non-negative random number.</returns>
		public int NextNonNegative()
		{
			m_random.GetBytes(m_buffer);
			// Masking the sign bit keeps the result in 0..Int32.MaxValue. For example, -5
			// (0xFFFFFFFB) becomes 2147483643.
			return BitConverter.ToInt32(m_buffer, 0) & Int32.MaxValue;
		}
	
	
		/// <summary>
		/// Generates integer type non-negative random number less than maxValue.
		/// </summary>
		/// <param name="maxValue">Max random number.</param>
		/// <returns>Next random number less than maxValue.</returns>
		public int NextBelow(int maxValue)
		{
			// NextBelow(0) returns 0 through the equal-bounds path. For any other bound the result
			// is strictly below maxValue.
			if (maxValue < 0)
				throw new ArgumentOutOfRangeException("maxValue");

			return NextInRange(0, maxValue);
		}

		/// <summary>
		/// Generates integer type non-negative random number between minValue and maxValue.
		/// </summary>
		/// <param name="minValue">Minimum random number.</param>
		/// <param name="maxValue">Maximum random number.</param>
		/// <returns>Next random number between minValue and maxValue.</returns>
		public int NextInRange(int minValue, int maxValue)
		{
			if (minValue > maxValue)
				throw new ArgumentOutOfRangeException("minValue");

			if (minValue == maxValue)
				return minValue; 

			long range = maxValue - minValue;
			uint random;
			long fullRange, remainder;
			// Draws at or above the largest multiple of range are redrawn, so every result is
			// equally likely. With range 3, 2^32 % 3 = 1, so only 4294967295 is rejected.
			do
			{
				m_random.GetBytes(m_buffer);
				random = BitConverter.ToUInt32(m_buffer, 0);

				fullRange = ((long)UInt32.MaxValue + 1);
				remainder = fullRange % range;
			}
			while (random >= fullRange - remainder);

			// The result lies in [minValue, maxValue), so maxValue itself is never returned.
			return minValue + (int)(random % range); 

		}
	
	
		/// <summary>
		/// Generates random floating point number.
		/// </summary>
		/// <returns>Random floating point number between 0 and 1.</returns>
		public double NextDouble()
		{
			m_random.GetBytes(m_buffer);
			// Dividing by 2^32 gives [0, 1). The largest draw, 4294967295, yields about
			// 0.99999999977, never 1.
			return ((uint)BitConverter.ToInt32(m_buffer, 0)) / 4294967296.0;
		}


		/// <summary>
		/// Fills an array of bytes with a cryptographically strong sequence of random values.
		/// </summary>
		/// <param name="buffer">Array of bytes for generated values.</param>
		public void NextBytes(byte[] buffer)
		{
			if (buffer == null)
				throw new ArgumentNullException("buffer");
			m_random.GetBytes(buffer);
		}
	}
}
