/*
 * Describes how a query is shaped through a set of boolean switches, a NameParts flag set, and an
 * optional tri-state flag read by IsLikeEscapingDisabled. The constructor clears every boolean and
 * selects both schema and table. The tri-state flag stays null. NameParts is a [Flags] enum, so
 * HasOption tests whether a set of bits is contained in the features.
 */
using System;

namespace Devart.Common.Entity
{
  [Flags]
  internal enum NameParts
  {
    None = 0,

    Schema = 1,

    Table = 2,

    /// <summary>
    /// Bitwise union of Schema (1) and Table (2), so it holds both bits.
    /// </summary>
    SchemaAndTable = 0x03
  }

  internal class QueryOptions
  {
    public QueryOptions()
    {
      this.SetDistinct(false);
      this.SetOrdered(false);
      this.SetGrouped(false);
      this.SetPaged(false);
      this.SetFeatures(NameParts.SchemaAndTable);
      this.SetLimited(false);
    }

    public bool GetDistinct()
    {
      return this.distinct;
    }
    public void SetDistinct(bool value)
    {
      this.distinct = value;
    }
    private bool distinct;

    public bool GetOrdered()
    {
      return this.ordered;
    }
    public void SetOrdered(bool value)
    {
      this.ordered = value;
    }
    private bool ordered;

    public bool GetGrouped()
    {
      return this.grouped;
    }
    public void SetGrouped(bool value)
    {
      this.grouped = value;
    }
    private bool grouped;

    public bool GetLimited()
    {
      return this.limited;
    }
    public void SetLimited(bool value)
    {
      this.limited = value;
    }
    private bool limited;

    public bool GetPaged()
    {
      return this.paged;
    }
    public void SetPaged(bool value)
    {
      this.paged = value;
    }
    private bool paged;

    public NameParts GetFeatures()
    {
      return this.features;
    }
    public void SetFeatures(NameParts value)
    {
      this.features = value;
    }
    private NameParts features;

    /// <summary>
    /// Specifies whether all flags of the given value are set.
    /// </summary>
    /// <param name="value">The flags to test.</param>
    public bool HasOption(NameParts value)
    {
      // Subset test: with features 3 and value Table (2), 3 & 2 = 2, so the result is true.
      // Passing None (0) always gives true.
      return ((this.GetFeatures() & value) == value);
    }

    public bool? GetTriStateFlag()
    {
      return this.triStateFlag;
    }
    public void SetTriStateFlag(bool? value)
    {
      this.triStateFlag = value;
    }
    /// <summary>
    /// Null unless set; null and false both leave LIKE escaping on.
    /// </summary>
    private bool? triStateFlag;

    // The tri-state flag set to true turns LIKE argument escaping off.
    public bool IsLikeEscapingDisabled()
    {
      return this.triStateFlag == true;
    }
  }
}
