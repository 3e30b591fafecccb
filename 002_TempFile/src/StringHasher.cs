/// <summary>
/// Hashes a string by XOR-ing each char into a seeded 32-bit value and multiplying with wraparound;
/// null gives 0.
/// </summary>
internal sealed class StringHasher
{
  internal static uint ComputeHash(string value)
  {
    uint hash = 0;
    if (value != null)
    {
      hash = 2166136261U;
      for (int index = 0; index < value.Length; ++index)
        hash = (uint) (((int) value[index] ^ (int) hash) * 16777619);
    }
    return hash;
  }
}
