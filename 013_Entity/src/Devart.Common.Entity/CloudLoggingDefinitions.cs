/*
 * Supplies EF Core's relational logging definitions unchanged, under this provider's own type.
 */
using Microsoft.EntityFrameworkCore.Diagnostics;

namespace Devart.Common.Entity
{
  public class CloudLoggingDefinitions : RelationalLoggingDefinitions
  {
    public CloudLoggingDefinitions()
      : base()
    {
    }
  }
}
