/*
 * Holds per-command settings with fixed defaults: no transaction, Timeout 30, Verbose and Strict
 * off, Logged on. The setters do no checking, so zero or negative timeouts are stored as given.
 */
using System.Diagnostics;

namespace Devart.Common.Entity
{
  internal class CommandOptions
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _useTransaction;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _timeout;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _verbose;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _strict;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _logged;

    public CommandOptions()
    {
      // The assignments go through the property setters, so a setter that later gains logic will
      // also apply to the defaults.
      UseTransaction = false;
      Timeout = 30;
      Verbose = false;
      Strict = false;
      Logged = true;
    }

    public bool UseTransaction
    {
      get { return _useTransaction; }
      set { _useTransaction = value; }
    }

    public int Timeout
    {
      get { return _timeout; }
      set { _timeout = value; }
    }

    public bool Verbose
    {
      get { return _verbose; }
      set { _verbose = value; }
    }

    public bool Strict
    {
      get { return _strict; }
      set { _strict = value; }
    }

    public bool Logged
    {
      get { return _logged; }
      set { _logged = value; }
    }
  }
}
