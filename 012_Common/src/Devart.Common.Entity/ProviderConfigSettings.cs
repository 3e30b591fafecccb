/*
 * DML options stored as plain fields behind get/set methods: a nested command options object, the
 * null-insert behaviour, a strict-mode flag and a second enabled flag. The constructor sets the
 * defaults: strict mode off, the second flag on, nulls omitted on insert, and a new command
 * options object.
 */
using System;

namespace Devart.Common.Entity
{

    #region ProviderConfigSettings

    internal class ProviderConfigSettings : ToggleOptionBase
    {
        private CommandOptions dmlOptions;
        private InsertNullBehaviour insertNullBehaviour;
        private bool strictMode;
        private bool enabled2;

        public ProviderConfigSettings()
            : base()
        {
            SetDmlOptions(new CommandOptions());
            SetStrictMode(false);
            SetEnabled2(true);
            SetInsertNullBehaviour(InsertNullBehaviour.Omit);
        }

        public CommandOptions GetDmlOptions()
        {
            return dmlOptions;
        }

        /// <summary>
        /// The setter is private, so the command options object created in the constructor stays
        /// the same instance for the life of these settings. Callers change it through the
        /// reference returned by GetDmlOptions.
        /// </summary>
        private void SetDmlOptions(CommandOptions value)
        {
            dmlOptions = value;
        }

        public InsertNullBehaviour GetInsertNullBehaviour()
        {
            return insertNullBehaviour;
        }

        public void SetInsertNullBehaviour(InsertNullBehaviour value)
        {
            insertNullBehaviour = value;
        }

        public bool GetStrictMode()
        {
            return strictMode;
        }

        public void SetStrictMode(bool value)
        {
            strictMode = value;
        }

        public bool GetEnabled2()
        {
            return enabled2;
        }

        public void SetEnabled2(bool value)
        {
            enabled2 = value;
        }
    }

    #endregion ProviderConfigSettings
}
