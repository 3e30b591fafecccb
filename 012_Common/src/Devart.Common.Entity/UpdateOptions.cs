/*
 * Holds five independent permissions for write operations as plain get/set pairs, with no checks
 * between them. The constructor allows update and delete but not insert, upsert or merge, so a
 * caller must turn insert on explicitly.
 */
namespace Devart.Common.Entity
{
  internal class UpdateOptions
  {
    public UpdateOptions()
    {
      this.SetAllowInsert(false);
      this.SetAllowUpdate(true);
      this.SetAllowDelete(true);
      this.SetAllowUpsert(false);
      // Nothing ties upsert or merge to insert or update; each is read on its own.
      this.SetAllowMerge(false);
    }

    public bool GetAllowInsert()
    {
      return this.allowInsert;
    }
    public void SetAllowInsert(bool value)
    {
      this.allowInsert = value;
    }
    private bool allowInsert;

    public bool GetAllowUpdate()
    {
      return this.allowUpdate;
    }
    public void SetAllowUpdate(bool value)
    {
      this.allowUpdate = value;
    }
    private bool allowUpdate;

    public bool GetAllowDelete()
    {
      return this.allowDelete;
    }
    public void SetAllowDelete(bool value)
    {
      this.allowDelete = value;
    }
    private bool allowDelete;

    public bool GetAllowMerge()
    {
      return this.allowMerge;
    }
    public void SetAllowMerge(bool value)
    {
      this.allowMerge = value;
    }
    private bool allowMerge;

    public bool GetAllowUpsert()
    {
      return this.allowUpsert;
    }
    public void SetAllowUpsert(bool value)
    {
      this.allowUpsert = value;
    }
    private bool allowUpsert;
  }
}
