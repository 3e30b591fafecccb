/*
 * Defines an Entity Framework object context with two entity sets, Accounts and Contacts, and the
 * Account entity class with its scalar and relationship properties. Callers create an MEntities,
 * query or add entities through its sets, and the context tracks changes to each Account. Every
 * scalar setter on Account uses the same sequence: compare, run the changing hook, report the
 * change to the tracker, store the value, report completion, then run the changed hook.
 * Relationship properties never hold fields; they read and write through the entity's relationship
 * manager, keyed by relationship and role name strings.
 */
namespace DemoCenter.Entity_v2
{
    using System;
    using System.ComponentModel;
    using System.Data.EntityClient;
    using System.Data.Objects;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    
    /// <summary>
    /// The unit of work for Accounts and Contacts. It tracks every entity loaded or added through
    /// it until SaveChanges is called on the base class. All three constructors pass "MEntities" as
    /// the default container name, so that name must match the entity container in the model
    /// metadata; otherwise the set names "Accounts" and "Contacts" cannot be resolved.
    /// </summary>
    public class MEntities : ObjectContext
    {
        /// <summary>
        /// Uses a fixed built-in connection string that names three model metadata resources and a
        /// provider, so this overload only works where those resources are embedded or reachable
        /// and that provider is registered.
        /// </summary>
        public MEntities()
            : base("metadata=DataModel2.csdl|DataModel2.ssdl|DataModel2.msl;provider=Devart.Data.Zoho;provider connection string=\"\"", "MEntities")
        {
            // With lazy loading on, the first read of a navigation property such as
            // Account.Contacts or Account_ParentAccount on an attached entity queries the store.
            // Each constructor sets this, so every instance starts with it enabled.
            this.ContextOptions.LazyLoadingEnabled = true;
        }

        /// <summary>
        /// Accepts either a full entity connection string or the "name=..." form that the base
        /// class looks up in the application configuration.
        /// </summary>
        public MEntities(string connectionString) : base(connectionString, "MEntities")
        {
            this.ContextOptions.LazyLoadingEnabled = true;
        }

        /// <summary>
        /// Builds the context over a connection the caller has already created, so several contexts
        /// can share one configured connection object.
        /// </summary>
        public MEntities(EntityConnection connection) : base(connection, "MEntities")
        {
            this.ContextOptions.LazyLoadingEnabled = true;
        }

        /// <summary>
        /// Cache for the Accounts set; it stays null until the property is first read.
        /// </summary>
        ObjectSet<Account> _Accounts;

    	public ObjectSet<Account> Accounts
        {
            // The first read creates the set through CreateObjectSet and stores it, and later
            // reads return that same instance. The string "Accounts" must equal the entity set
            // name in the model, or the first read throws.
            get  { return _Accounts  ?? (_Accounts = CreateObjectSet<Account>("Accounts")); }
        }
        /// <summary>
        /// Cache for the Contacts set, filled on the first read of Contacts in the same way as
        /// _Accounts.
        /// </summary>
        ObjectSet<Contact> _Contacts;

    	public ObjectSet<Contact> Contacts
        {
            // Same lazy creation as Accounts, bound to the "Contacts" entity set.
            get  { return _Contacts  ?? (_Contacts = CreateObjectSet<Contact>("Contacts")); }
        }
        /// <summary>
        /// Attaches the account in the Added state. Nothing is written until SaveChanges runs.
        /// Passing null throws, and so does passing an entity that another context already tracks.
        /// </summary>
        public void AddToAccounts(Account account)
        {
            base.AddObject("Accounts", account);
        }
        /// <summary>
        /// Same as AddToAccounts, but registers the object under the "Contacts" entity set. The
        /// string must name the set whose element type is Contact.
        /// </summary>
        public void AddToContacts(Contact contact)
        {
            base.AddObject("Contacts", contact);
        }
    }
    
    [EdmEntityTypeAttribute(NamespaceName="DemoCenter.Entity_v2", Name="Account")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class Account : EntityObject
    {
        /// <summary>
        /// Factory that sets only the required key. Every other scalar keeps its default: null for
        /// the nullable and reference types. Example: CreateAccount(42) returns a detached Account
        /// whose Id is 42 and whose AccountName is null.
        /// </summary>
        public static Account CreateAccount(global::System.Int64 id)
        {
            Account account = new Account();
            // Assigns through the property rather than the field, so the Id hooks run even on a
            // brand-new object. No tracker is attached yet, so the change reports affect only
            // listeners.
            account.Id = id;
            return account;
        }

    	/// <summary>
    	/// The entity key; IsNullable=false matches the non-nullable Int64. If an entity is
    	/// attached and not in the Added state, a key change reported through
    	/// ReportPropertyChanging throws, so change Id only before the entity is attached or while
    	/// it is still being added.
    	/// </summary>
    	[EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public virtual global::System.Int64 Id
        {
            get { return _Id; }
            set
            {
                // Skips all hooks and notifications when the value is unchanged. Example: if Id is
                // 5, assigning 5 does nothing, while assigning 7 runs the full sequence below
                // once.
                if (_Id != value)
                {
                    // The changing hook runs before the tracker hears of the change, so code in it
                    // sees the old value still stored in _Id and the new one in the argument.
                    OnIdChanging(value);
                    // Must come before the field write: the tracker snapshots the original value
                    // here. ReportPropertyChanged without a matching earlier
                    // ReportPropertyChanging for the same name throws.
                    ReportPropertyChanging("Id");
                    // For a non-nullable value type this passes the value through unchanged; the
                    // call exists for symmetry with the reference-type overloads that check for
                    // null.
                    _Id = StructuralObject.SetValidValue(value);
                    // Completes the report begun above. The state entry can now mark Id modified,
                    // and PropertyChanged listeners are raised here, after the new value is
                    // visible.
                    ReportPropertyChanged("Id");
                    OnIdChanged();
                }
            }
        }
        /// <summary>
        /// Holds 0 until assigned. CreateAccount sets it; objects built with new Account() keep 0
        /// unless the caller sets Id.
        /// </summary>
        private global::System.Int64 _Id;
        /// <summary>
        /// Optional hooks. If no body is supplied for a partial method, its calls and their
        /// argument evaluation disappear, so the setter then costs only the compare, the two
        /// reports and the store.
        /// </summary>
        partial void OnIdChanging(global::System.Int64 value);
        partial void OnIdChanged();

    	/// <summary>
    	/// A nullable key-like number with no relationship attribute, so it is tracked as a plain
    	/// value.
    	/// </summary>
    	[EdmScalarPropertyAttribute()]
        [DataMemberAttribute()]
        public virtual Nullable<global::System.Int64> Owner
        {
            get { return _Owner; }
            set
            {
                // Lifted comparison on Nullable<Int64>: null equals null, and null differs from 0,
                // so assigning 0 to a null Owner is reported as a change.
                if (_Owner != value)
                {
                    OnOwnerChanging(value);
                    ReportPropertyChanging("Owner");
                    // The nullable overload returns the value as given, including null.
                    _Owner = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Owner");
                    OnOwnerChanged();
                }
            }
        }
        private Nullable<global::System.Int64> _Owner;
        partial void OnOwnerChanging(Nullable<global::System.Int64> value);
        partial void OnOwnerChanged();

    	/// <summary>
    	/// The first of many string columns; they all share the pattern explained here.
    	/// </summary>
    	[EdmScalarPropertyAttribute()]
        [DataMemberAttribute()]
        public virtual global::System.String OwnerName
        {
            get { return _OwnerName; }
            set
            {
                // String inequality compares contents ordinally, so "abc" to "ABC" is reported, a
                // different instance with the same text is not, and null to "" counts as a change.
                if (_OwnerName != value)
                {
                    OnOwnerNameChanging(value);
                    ReportPropertyChanging("OwnerName");
                    // The second argument, true, declares the property nullable, so null is
                    // stored. With false, a null would raise a ConstraintException before the
                    // field changes.
                    _OwnerName = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("OwnerName");
                    OnOwnerNameChanged();
                }
            }
        }
        private global::System.String _OwnerName;
        partial void OnOwnerNameChanging(global::System.String value);
        partial void OnOwnerNameChanged();

    	/// <summary>
    	/// A plain text column. No check against a fixed list of ratings is done here, so any
    	/// string or null is accepted.
    	/// </summary>
    	[EdmScalarPropertyAttribute()]
        [DataMemberAttribute()]
        public virtual global::System.String Rating
        {
            get { return _Rating; }
            set
            {
                if (_Rating != value)
                {
                    OnRatingChanging(value);
                    ReportPropertyChanging("Rating");
                    _Rating = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Rating");
                    OnRatingChanged();
                }
            }
        }
        private global::System.String _Rating;
        partial void OnRatingChanging(global::System.String value);
        partial void OnRatingChanged();

    	/// <summary>
    	/// The account's display text. Nothing in this class requires it to be non-empty or unique.
    	/// </summary>
    	[EdmScalarPropertyAttribute()]
        [DataMemberAttribute()]
        public virtual global::System.String AccountName
        {
            get { return _AccountName; }
            set
            {
                if (_AccountName != value)
                {
                    OnAccountNameChanging(value);
                    ReportPropertyChanging("AccountName");
                    _AccountName = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("AccountName");
                    OnAccountNameChanged();
                }
            }
        }
        private global::System.String _AccountName;
        partial void OnAccountNameChanging(global::System.String value);
        partial void OnAccountNameChanged();

    	/// <summary>
    	/// Stored as free text, so no phone format is checked; an empty string is accepted and
    	/// differs from null.
    	/// </summary>
    	[EdmScalarPropertyAttribute()]
        [DataMemberAttribute()]
        public virtual global::System.String Phone
        {
            get { return _Phone; }
            set
            {
                if (_Phone != value)
                {
                    OnPhoneChanging(value);
                    ReportPropertyChanging("Phone");
                    _Phone = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Phone");
                    OnPhoneChanged();
                }
            }
        }
        private global::System.String _Phone;
        partial void OnPhoneChanging(global::System.String value);
        partial void OnPhoneChanged();

    	/// <summary>
    	/// Another nullable string using the same compare-report-store sequence as OwnerName.
    	/// </summary>
    	[EdmScalarPropertyAttribute()]
        [DataMemberAttribute()]
        public virtual global::System.String AccountSite
        {
            get { return _AccountSite; }
            set
            {
                if (_AccountSite != value)
                {
                    OnAccountSiteChanging(value);
                    ReportPropertyChanging("AccountSite");
                    _AccountSite = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("AccountSite");
                    OnAccountSiteChanged();
                }
            }
        }
        private global::System.String _AccountSite;
        partial void OnAccountSiteChanging(global::System.String value);
        partial void OnAccountSiteChanged();

    	[EdmScalarPropertyAttribute()]
        [DataMemberAttribute()]
        public virtual global::System.String Fax
        {
            get { return _Fax; }
            set
            {
                if (_Fax != value)
                {
                    OnFaxChanging(value);
                    ReportPropertyChanging("Fax");
                    _Fax = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Fax");
                    OnFaxChanged();
                }
            }
        }
        private global::System.String _Fax;
        partial void OnFaxChanging(global::System.String value);
        partial void OnFaxChanged();

    	/// <summary>
    	/// This setter only stores the number and reports it; it does not itself touch the
    	/// Account_ParentAccount navigation property further down.
    	/// </summary>
    	[EdmScalarPropertyAttribute()]
        [DataMemberAttribute()]
        public virtual Nullable<global::System.Int64> ParentAccount
        {
            get { return _ParentAccount; }
            set
            {
                if (_ParentAccount != value)
                {
                    OnParentAccountChanging(value);
                    ReportPropertyChanging("ParentAccount");
                    _ParentAccount = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ParentAccount");
                    OnParentAccountChanged();
                }
            }
        }
        private Nullable<global::System.Int64> _ParentAccount;
        partial void OnParentAccountChanging(Nullable<global::System.Int64> value);
        partial void OnParentAccountChanged();

    	/// <summary>
    	/// Text held alongside ParentAccount. The setter does not read or update ParentAccount, so
    	/// keeping the two consistent is up to the caller.
    	/// </summary>
    	[EdmScalarPropertyAttribute()]
        [DataMemberAttribute()]
        public virtual global::System.String ParentAccountName
        {
            get { return _ParentAccountName; }
            set
            {
                if (_ParentAccountName != value)
                {
                    OnParentAccountNameChanging(value);
                    ReportPropertyChanging("ParentAccountName");
                    _ParentAccountName = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("ParentAccountName");
                    OnParentAccountNameChanged();
                }
            }
        }
        private global::System.String _ParentAccountName;
        partial void OnParentAccountNameChanging(global::System.String value);
        partial void OnParentAccountNameChanged();

    	/// <summary>
    	/// Kept as a plain string; this setter performs no URL parsing or validation.
    	/// </summary>
    	[EdmScalarPropertyAttribute()]
        [DataMemberAttribute()]
        public virtual global::System.String Website
        {
            get { return _Website; }
            set
            {
                if (_Website != value)
                {
                    OnWebsiteChanging(value);
                    ReportPropertyChanging("Website");
                    _Website = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Website");
                    OnWebsiteChanged();
                }
            }
        }
        private global::System.String _Website;
        partial void OnWebsiteChanging(global::System.String value);
        partial void OnWebsiteChanged();

    	/// <summary>
    	/// Nullable Int64, so "no number" (null) and 0 are distinct stored values.
    	/// </summary>
    	[EdmScalarPropertyAttribute()]
        [DataMemberAttribute()]
        public virtual Nullable<global::System.Int64> AccountNumber
        {
            get { return _AccountNumber; }
            set
            {
                if (_AccountNumber != value)
                {
                    OnAccountNumberChanging(value);
                    ReportPropertyChanging("AccountNumber");
                    _AccountNumber = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AccountNumber");
                    OnAccountNumberChanged();
                }
            }
        }
        private Nullable<global::System.Int64> _AccountNumber;
        partial void OnAccountNumberChanging(Nullable<global::System.Int64> value);
        partial void OnAccountNumberChanged();

    	/// <summary>
    	/// Free text; any length or casing passes through unchanged.
    	/// </summary>
    	[EdmScalarPropertyAttribute()]
        [DataMemberAttribute()]
        public virtual global::System.String TickerSymbol
        {
            get { return _TickerSymbol; }
            set
            {
                if (_TickerSymbol != value)
                {
                    OnTickerSymbolChanging(value);
                    ReportPropertyChanging("TickerSymbol");
                    _TickerSymbol = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("TickerSymbol");
                    OnTickerSymbolChanged();
                }
            }
        }
        private global::System.String _TickerSymbol;
        partial void OnTickerSymbolChanging(global::System.String value);
        partial void OnTickerSymbolChanged();

    	/// <summary>
    	/// Text value; no enumeration limits the allowed strings in this code.
    	/// </summary>
    	[EdmScalarPropertyAttribute()]
        [DataMemberAttribute()]
        public virtual global::System.String AccountType
        {
            get { return _AccountType; }
            set
            {
                if (_AccountType != value)
                {
                    OnAccountTypeChanging(value);
                    ReportPropertyChanging("AccountType");
                    _AccountType = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("AccountType");
                    OnAccountTypeChanged();
                }
            }
        }
        private global::System.String _AccountType;
        partial void OnAccountTypeChanging(global::System.String value);
        partial void OnAccountTypeChanged();

    	/// <summary>
    	/// Text value, compared and stored like the other nullable strings.
    	/// </summary>
    	[EdmScalarPropertyAttribute()]
        [DataMemberAttribute()]
        public virtual global::System.String Ownership
        {
            get { return _Ownership; }
            set
            {
                if (_Ownership != value)
                {
                    OnOwnershipChanging(value);
                    ReportPropertyChanging("Ownership");
                    _Ownership = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Ownership");
                    OnOwnershipChanged();
                }
            }
        }
        private global::System.String _Ownership;
        partial void OnOwnershipChanging(global::System.String value);
        partial void OnOwnershipChanged();

    	/// <summary>
    	/// Text value; a null assignment clears it, and the change is reported when the value was
    	/// non-null.
    	/// </summary>
    	[EdmScalarPropertyAttribute()]
        [DataMemberAttribute()]
        public virtual global::System.String Industry
        {
            get { return _Industry; }
            set
            {
                if (_Industry != value)
                {
                    OnIndustryChanging(value);
                    ReportPropertyChanging("Industry");
                    _Industry = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Industry");
                    OnIndustryChanged();
                }
            }
        }
        private global::System.String _Industry;
        partial void OnIndustryChanging(global::System.String value);
        partial void OnIndustryChanged();

    	/// <summary>
    	/// Nullable Int32, so callers holding a long must cast explicitly. A count above
    	/// Int32.MaxValue cannot be assigned, and an unchecked cast of such a value wraps to a
    	/// different number.
    	/// </summary>
    	[EdmScalarPropertyAttribute()]
        [DataMemberAttribute()]
        public virtual Nullable<global::System.Int32> Employees
        {
            get { return _Employees; }
            set
            {
                if (_Employees != value)
                {
                    OnEmployeesChanging(value);
                    ReportPropertyChanging("Employees");
                    _Employees = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Employees");
                    OnEmployeesChanged();
                }
            }
        }
        private Nullable<global::System.Int32> _Employees;
        partial void OnEmployeesChanging(Nullable<global::System.Int32> value);
        partial void OnEmployeesChanged();

    	/// <summary>
    	/// Nullable Double compares with IEEE rules.
    	/// </summary>
    	[EdmScalarPropertyAttribute()]
        [DataMemberAttribute()]
        public virtual Nullable<global::System.Double> AnnualRevenue
        {
            get { return _AnnualRevenue; }
            set
            {
                // Because NaN never equals NaN, assigning double.NaN when NaN is already stored
                // passes this guard and reports a change every time.
                if (_AnnualRevenue != value)
                {
                    OnAnnualRevenueChanging(value);
                    ReportPropertyChanging("AnnualRevenue");
                    _AnnualRevenue = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AnnualRevenue");
                    OnAnnualRevenueChanged();
                }
            }
        }
        private Nullable<global::System.Double> _AnnualRevenue;
        partial void OnAnnualRevenueChanging(Nullable<global::System.Double> value);
        partial void OnAnnualRevenueChanged();

    	/// <summary>
    	/// Nullable Int32, handled like Employees.
    	/// </summary>
    	[EdmScalarPropertyAttribute()]
        [DataMemberAttribute()]
        public virtual Nullable<global::System.Int32> SICCode
        {
            get { return _SICCode; }
            set
            {
                if (_SICCode != value)
                {
                    OnSICCodeChanging(value);
                    ReportPropertyChanging("SICCode");
                    _SICCode = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("SICCode");
                    OnSICCodeChanged();
                }
            }
        }
        private Nullable<global::System.Int32> _SICCode;
        partial void OnSICCodeChanging(Nullable<global::System.Int32> value);
        partial void OnSICCodeChanged();

    	/// <summary>
    	/// Single free-text value; any separators inside it are not interpreted here.
    	/// </summary>
    	[EdmScalarPropertyAttribute()]
        [DataMemberAttribute()]
        public virtual global::System.String Tag
        {
            get { return _Tag; }
            set
            {
                if (_Tag != value)
                {
                    OnTagChanging(value);
                    ReportPropertyChanging("Tag");
                    _Tag = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Tag");
                    OnTagChanged();
                }
            }
        }
        private global::System.String _Tag;
        partial void OnTagChanging(global::System.String value);
        partial void OnTagChanged();

    	/// <summary>
    	/// An ordinary settable number; nothing in this class fills it in when the account is
    	/// created or saved.
    	/// </summary>
    	[EdmScalarPropertyAttribute()]
        [DataMemberAttribute()]
        public virtual Nullable<global::System.Int64> CreatedBy
        {
            get { return _CreatedBy; }
            set
            {
                if (_CreatedBy != value)
                {
                    OnCreatedByChanging(value);
                    ReportPropertyChanging("CreatedBy");
                    _CreatedBy = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("CreatedBy");
                    OnCreatedByChanged();
                }
            }
        }
        private Nullable<global::System.Int64> _CreatedBy;
        partial void OnCreatedByChanging(Nullable<global::System.Int64> value);
        partial void OnCreatedByChanged();

    	/// <summary>
    	/// Text set independently of CreatedBy; the setter does not link the two.
    	/// </summary>
    	[EdmScalarPropertyAttribute()]
        [DataMemberAttribute()]
        public virtual global::System.String CreatedByName
        {
            get { return _CreatedByName; }
            set
            {
                if (_CreatedByName != value)
                {
                    OnCreatedByNameChanging(value);
                    ReportPropertyChanging("CreatedByName");
                    _CreatedByName = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("CreatedByName");
                    OnCreatedByNameChanged();
                }
            }
        }
        private global::System.String _CreatedByName;
        partial void OnCreatedByNameChanging(global::System.String value);
        partial void OnCreatedByNameChanged();

    	/// <summary>
    	/// Like CreatedBy, not updated automatically on save by any code here.
    	/// </summary>
    	[EdmScalarPropertyAttribute()]
        [DataMemberAttribute()]
        public virtual Nullable<global::System.Int64> ModifiedBy
        {
            get { return _ModifiedBy; }
            set
            {
                if (_ModifiedBy != value)
                {
                    OnModifiedByChanging(value);
                    ReportPropertyChanging("ModifiedBy");
                    _ModifiedBy = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ModifiedBy");
                    OnModifiedByChanged();
                }
            }
        }
        private Nullable<global::System.Int64> _ModifiedBy;
        partial void OnModifiedByChanging(Nullable<global::System.Int64> value);
        partial void OnModifiedByChanged();

    	/// <summary>
    	/// Independent of ModifiedBy; each is reported and stored on its own.
    	/// </summary>
    	[EdmScalarPropertyAttribute()]
        [DataMemberAttribute()]
        public virtual global::System.String ModifiedByName
        {
            get { return _ModifiedByName; }
            set
            {
                if (_ModifiedByName != value)
                {
                    OnModifiedByNameChanging(value);
                    ReportPropertyChanging("ModifiedByName");
                    _ModifiedByName = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("ModifiedByName");
                    OnModifiedByNameChanged();
                }
            }
        }
        private global::System.String _ModifiedByName;
        partial void OnModifiedByNameChanging(global::System.String value);
        partial void OnModifiedByNameChanged();

    	/// <summary>
    	/// Nullable DateTime, stored as given with no time-zone conversion.
    	/// </summary>
    	[EdmScalarPropertyAttribute()]
        [DataMemberAttribute()]
        public virtual Nullable<global::System.DateTime> CreatedTime
        {
            get { return _CreatedTime; }
            set
            {
                // DateTime equality compares ticks only and ignores Kind, so changing a value from
                // local to UTC with the same ticks is not reported and the field keeps its old
                // Kind.
                if (_CreatedTime != value)
                {
                    OnCreatedTimeChanging(value);
                    ReportPropertyChanging("CreatedTime");
                    _CreatedTime = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("CreatedTime");
                    OnCreatedTimeChanged();
                }
            }
        }
        private Nullable<global::System.DateTime> _CreatedTime;
        partial void OnCreatedTimeChanging(Nullable<global::System.DateTime> value);
        partial void OnCreatedTimeChanged();

    	/// <summary>
    	/// Text value; the setter does not check it against ExchangeRate or any currency list.
    	/// </summary>
    	[EdmScalarPropertyAttribute()]
        [DataMemberAttribute()]
        public virtual global::System.String Currency
        {
            get { return _Currency; }
            set
            {
                if (_Currency != value)
                {
                    OnCurrencyChanging(value);
                    ReportPropertyChanging("Currency");
                    _Currency = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Currency");
                    OnCurrencyChanged();
                }
            }
        }
        private global::System.String _Currency;
        partial void OnCurrencyChanging(global::System.String value);
        partial void OnCurrencyChanged();

    	/// <summary>
    	/// Same Kind-insensitive comparison as CreatedTime applies here.
    	/// </summary>
    	[EdmScalarPropertyAttribute()]
        [DataMemberAttribute()]
        public virtual Nullable<global::System.DateTime> ModifiedTime
        {
            get { return _ModifiedTime; }
            set
            {
                if (_ModifiedTime != value)
                {
                    OnModifiedTimeChanging(value);
                    ReportPropertyChanging("ModifiedTime");
                    _ModifiedTime = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ModifiedTime");
                    OnModifiedTimeChanged();
                }
            }
        }
        private Nullable<global::System.DateTime> _ModifiedTime;
        partial void OnModifiedTimeChanging(Nullable<global::System.DateTime> value);
        partial void OnModifiedTimeChanged();

    	/// <summary>
    	/// The attribute gives no separate name, so the identifier itself links this property to
    	/// the model. The same identifier also appears in the string passed to the report calls.
    	/// Renaming the property without changing those strings makes the reports name an unknown
    	/// property and throw.
    	/// </summary>
    	[EdmScalarPropertyAttribute()]
        [DataMemberAttribute()]
        public virtual global::System.String Навчальнагрупа20182019
        {
            get { return _Навчальнагрупа20182019; }
            set
            {
                if (_Навчальнагрупа20182019 != value)
                {
                    OnНавчальнагрупа20182019Changing(value);
                    ReportPropertyChanging("Навчальнагрупа20182019");
                    _Навчальнагрупа20182019 = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Навчальнагрупа20182019");
                    OnНавчальнагрупа20182019Changed();
                }
            }
        }
        private global::System.String _Навчальнагрупа20182019;
        partial void OnНавчальнагрупа20182019Changing(global::System.String value);
        partial void OnНавчальнагрупа20182019Changed();

    	/// <summary>
    	/// Nullable DateTime, compared by ticks like the other time fields.
    	/// </summary>
    	[EdmScalarPropertyAttribute()]
        [DataMemberAttribute()]
        public virtual Nullable<global::System.DateTime> LastActivityTime
        {
            get { return _LastActivityTime; }
            set
            {
                if (_LastActivityTime != value)
                {
                    OnLastActivityTimeChanging(value);
                    ReportPropertyChanging("LastActivityTime");
                    _LastActivityTime = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("LastActivityTime");
                    OnLastActivityTimeChanged();
                }
            }
        }
        private Nullable<global::System.DateTime> _LastActivityTime;
        partial void OnLastActivityTimeChanging(Nullable<global::System.DateTime> value);
        partial void OnLastActivityTimeChanged();

    	/// <summary>
    	/// The hook names embed the full identifier. A rename must update the property, field, both
    	/// report strings and both hook declarations together.
    	/// </summary>
    	[EdmScalarPropertyAttribute()]
        [DataMemberAttribute()]
        public virtual global::System.String Чисперечаєтьсядитинаяквирішуєте
        {
            get { return _Чисперечаєтьсядитинаяквирішуєте; }
            set
            {
                if (_Чисперечаєтьсядитинаяквирішуєте != value)
                {
                    OnЧисперечаєтьсядитинаяквирішуєтеChanging(value);
                    ReportPropertyChanging("Чисперечаєтьсядитинаяквирішуєте");
                    _Чисперечаєтьсядитинаяквирішуєте = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Чисперечаєтьсядитинаяквирішуєте");
                    OnЧисперечаєтьсядитинаяквирішуєтеChanged();
                }
            }
        }
        private global::System.String _Чисперечаєтьсядитинаяквирішуєте;
        partial void OnЧисперечаєтьсядитинаяквирішуєтеChanging(global::System.String value);
        partial void OnЧисперечаєтьсядитинаяквирішуєтеChanged();

    	/// <summary>
    	/// Nullable Double; the NaN behaviour described for AnnualRevenue applies here as well.
    	/// </summary>
    	[EdmScalarPropertyAttribute()]
        [DataMemberAttribute()]
        public virtual Nullable<global::System.Double> ExchangeRate
        {
            get { return _ExchangeRate; }
            set
            {
                if (_ExchangeRate != value)
                {
                    OnExchangeRateChanging(value);
                    ReportPropertyChanging("ExchangeRate");
                    _ExchangeRate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ExchangeRate");
                    OnExchangeRateChanged();
                }
            }
        }
        private Nullable<global::System.Double> _ExchangeRate;
        partial void OnExchangeRateChanging(Nullable<global::System.Double> value);
        partial void OnExchangeRateChanged();

    	/// <summary>
    	/// Billing and shipping address fields are independent. No setter here copies one to the
    	/// other.
    	/// </summary>
    	[EdmScalarPropertyAttribute()]
        [DataMemberAttribute()]
        public virtual global::System.String BillingStreet
        {
            get { return _BillingStreet; }
            set
            {
                if (_BillingStreet != value)
                {
                    OnBillingStreetChanging(value);
                    ReportPropertyChanging("BillingStreet");
                    _BillingStreet = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("BillingStreet");
                    OnBillingStreetChanged();
                }
            }
        }
        private global::System.String _BillingStreet;
        partial void OnBillingStreetChanging(global::System.String value);
        partial void OnBillingStreetChanged();

    	/// <summary>
    	/// Shipping counterpart of BillingStreet, stored separately.
    	/// </summary>
    	[EdmScalarPropertyAttribute()]
        [DataMemberAttribute()]
        public virtual global::System.String ShippingStreet
        {
            get { return _ShippingStreet; }
            set
            {
                if (_ShippingStreet != value)
                {
                    OnShippingStreetChanging(value);
                    ReportPropertyChanging("ShippingStreet");
                    _ShippingStreet = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("ShippingStreet");
                    OnShippingStreetChanged();
                }
            }
        }
        private global::System.String _ShippingStreet;
        partial void OnShippingStreetChanging(global::System.String value);
        partial void OnShippingStreetChanged();

    	/// <summary>
    	/// Text value, compared ordinally like the other strings.
    	/// </summary>
    	[EdmScalarPropertyAttribute()]
        [DataMemberAttribute()]
        public virtual global::System.String BillingCity
        {
            get { return _BillingCity; }
            set
            {
                if (_BillingCity != value)
                {
                    OnBillingCityChanging(value);
                    ReportPropertyChanging("BillingCity");
                    _BillingCity = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("BillingCity");
                    OnBillingCityChanged();
                }
            }
        }
        private global::System.String _BillingCity;
        partial void OnBillingCityChanging(global::System.String value);
        partial void OnBillingCityChanged();

    	/// <summary>
    	/// Independent of BillingCity.
    	/// </summary>
    	[EdmScalarPropertyAttribute()]
        [DataMemberAttribute()]
        public virtual global::System.String ShippingCity
        {
            get { return _ShippingCity; }
            set
            {
                if (_ShippingCity != value)
                {
                    OnShippingCityChanging(value);
                    ReportPropertyChanging("ShippingCity");
                    _ShippingCity = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("ShippingCity");
                    OnShippingCityChanged();
                }
            }
        }
        private global::System.String _ShippingCity;
        partial void OnShippingCityChanging(global::System.String value);
        partial void OnShippingCityChanged();

    	/// <summary>
    	/// Text value; no list of valid states is enforced.
    	/// </summary>
    	[EdmScalarPropertyAttribute()]
        [DataMemberAttribute()]
        public virtual global::System.String BillingState
        {
            get { return _BillingState; }
            set
            {
                if (_BillingState != value)
                {
                    OnBillingStateChanging(value);
                    ReportPropertyChanging("BillingState");
                    _BillingState = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("BillingState");
                    OnBillingStateChanged();
                }
            }
        }
        private global::System.String _BillingState;
        partial void OnBillingStateChanging(global::System.String value);
        partial void OnBillingStateChanged();

    	/// <summary>
    	/// Independent of BillingState.
    	/// </summary>
    	[EdmScalarPropertyAttribute()]
        [DataMemberAttribute()]
        public virtual global::System.String ShippingState
        {
            get { return _ShippingState; }
            set
            {
                if (_ShippingState != value)
                {
                    OnShippingStateChanging(value);
                    ReportPropertyChanging("ShippingState");
                    _ShippingState = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("ShippingState");
                    OnShippingStateChanged();
                }
            }
        }
        private global::System.String _ShippingState;
        partial void OnShippingStateChanging(global::System.String value);
        partial void OnShippingStateChanged();

    	/// <summary>
    	/// Held as a string, so a value such as "01234" keeps its leading zero.
    	/// </summary>
    	[EdmScalarPropertyAttribute()]
        [DataMemberAttribute()]
        public virtual global::System.String BillingCode
        {
            get { return _BillingCode; }
            set
            {
                if (_BillingCode != value)
                {
                    OnBillingCodeChanging(value);
                    ReportPropertyChanging("BillingCode");
                    _BillingCode = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("BillingCode");
                    OnBillingCodeChanged();
                }
            }
        }
        private global::System.String _BillingCode;
        partial void OnBillingCodeChanging(global::System.String value);
        partial void OnBillingCodeChanged();

    	/// <summary>
    	/// Held as a string for the same reason as BillingCode.
    	/// </summary>
    	[EdmScalarPropertyAttribute()]
        [DataMemberAttribute()]
        public virtual global::System.String ShippingCode
        {
            get { return _ShippingCode; }
            set
            {
                if (_ShippingCode != value)
                {
                    OnShippingCodeChanging(value);
                    ReportPropertyChanging("ShippingCode");
                    _ShippingCode = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("ShippingCode");
                    OnShippingCodeChanged();
                }
            }
        }
        private global::System.String _ShippingCode;
        partial void OnShippingCodeChanging(global::System.String value);
        partial void OnShippingCodeChanged();

    	/// <summary>
    	/// Text value; empty and null are distinct.
    	/// </summary>
    	[EdmScalarPropertyAttribute()]
        [DataMemberAttribute()]
        public virtual global::System.String BillingCountry
        {
            get { return _BillingCountry; }
            set
            {
                if (_BillingCountry != value)
                {
                    OnBillingCountryChanging(value);
                    ReportPropertyChanging("BillingCountry");
                    _BillingCountry = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("BillingCountry");
                    OnBillingCountryChanged();
                }
            }
        }
        private global::System.String _BillingCountry;
        partial void OnBillingCountryChanging(global::System.String value);
        partial void OnBillingCountryChanged();

    	/// <summary>
    	/// Independent of BillingCountry.
    	/// </summary>
    	[EdmScalarPropertyAttribute()]
        [DataMemberAttribute()]
        public virtual global::System.String ShippingCountry
        {
            get { return _ShippingCountry; }
            set
            {
                if (_ShippingCountry != value)
                {
                    OnShippingCountryChanging(value);
                    ReportPropertyChanging("ShippingCountry");
                    _ShippingCountry = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("ShippingCountry");
                    OnShippingCountryChanged();
                }
            }
        }
        private global::System.String _ShippingCountry;
        partial void OnShippingCountryChanging(global::System.String value);
        partial void OnShippingCountryChanged();

    	/// <summary>
    	/// Unbounded text as far as this setter is concerned; any length limit comes only from the
    	/// store.
    	/// </summary>
    	[EdmScalarPropertyAttribute()]
        [DataMemberAttribute()]
        public virtual global::System.String Description
        {
            get { return _Description; }
            set
            {
                if (_Description != value)
                {
                    OnDescriptionChanging(value);
                    ReportPropertyChanging("Description");
                    _Description = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Description");
                    OnDescriptionChanged();
                }
            }
        }
        private global::System.String _Description;
        partial void OnDescriptionChanging(global::System.String value);
        partial void OnDescriptionChanged();

    	/// <summary>
    	/// Binary content kept as a byte array.
    	/// </summary>
    	[EdmScalarPropertyAttribute()]
        [DataMemberAttribute()]
        public virtual global::System.Byte[] AccountImage
        {
            get { return _AccountImage; }
            set
            {
                // Arrays compare by reference here. A new array with identical bytes is reported
                // as a change. Editing the stored array in place is never reported, so replace the
                // array to have a change tracked.
                if (_AccountImage != value)
                {
                    OnAccountImageChanging(value);
                    ReportPropertyChanging("AccountImage");
                    // Uses the nullable overload, so null clears the image without an exception.
                    _AccountImage = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("AccountImage");
                    OnAccountImageChanged();
                }
            }
        }
        private global::System.Byte[] _AccountImage;
        partial void OnAccountImageChanging(global::System.Byte[] value);
        partial void OnAccountImageChanged();

    	/// <summary>
    	/// One end of a self-referencing relationship on Account. Excluding it from XML and SOAP
    	/// serialization keeps those serializers from walking the parent-child graph, while
    	/// DataMember and IsReference on the class let the data-contract serializer handle the
    	/// cycles.
    	/// </summary>
    	[XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("DemoCenter.Entity_v2", "FK_Accounts_Parent_Account_Accounts_Id_Accounts_ParentAccount", "Accounts_ParentAccount")]
        public virtual EntityCollection<Account> Accounts_ParentAccount
        {
            get
            {
                // The collection is created and owned by the relationship manager; with lazy
                // loading on, an attached entity fills it from the store on first enumeration. The
                // full name here must equal "DemoCenter.Entity_v2." followed by the relationship
                // name in the attribute.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Account>("DemoCenter.Entity_v2.FK_Accounts_Parent_Account_Accounts_Id_Accounts_ParentAccount", "Accounts_ParentAccount");
            }
            set
            {
                // A null assignment is ignored, so the getter keeps returning the manager's
                // collection. A non-null one is handed to InitializeRelatedCollection, which lets
                // a deserializer supply the collection for a detached entity.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Account>("DemoCenter.Entity_v2.FK_Accounts_Parent_Account_Accounts_Id_Accounts_ParentAccount", "Accounts_ParentAccount", value);
                }
            }
        }

    	/// <summary>
    	/// The single-valued end of the same relationship, exposed as the related Account itself.
    	/// </summary>
    	[XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("DemoCenter.Entity_v2", "FK_Accounts_Parent_Account_Accounts_Id_Accounts_ParentAccount", "Account_ParentAccount")]
        public virtual Account Account_ParentAccount
        {
            get
            {
                // Reads the related reference's Value. It is null when no parent is related or,
                // with lazy loading off, not yet loaded; with lazy loading on, the first read on
                // an attached entity may query the store.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Account>("DemoCenter.Entity_v2.FK_Accounts_Parent_Account_Accounts_Id_Accounts_ParentAccount", "Account_ParentAccount").Value;
            }
            // Assigning an Account relates it through the manager; assigning null removes the
            // existing relationship.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Account>("DemoCenter.Entity_v2.FK_Accounts_Parent_Account_Accounts_Id_Accounts_ParentAccount", "Account_ParentAccount").Value = value;
            }
        }

    	/// <summary>
    	/// Exposes the EntityReference wrapper, which allows explicit Load calls and an IsLoaded
    	/// check. It is hidden from design-time property browsers.
    	/// </summary>
    	[BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Account> Account_ParentAccountReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Account>("DemoCenter.Entity_v2.FK_Accounts_Parent_Account_Accounts_Id_Accounts_ParentAccount", "Account_ParentAccount");
            }
            set
            {
                // A non-null reference is installed through InitializeRelatedReference, which
                // serves deserialization. Null does not remove the wrapper; it clears the related
                // Value, which has the same effect as setting Account_ParentAccount to null.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Account>("DemoCenter.Entity_v2.FK_Accounts_Parent_Account_Accounts_Id_Accounts_ParentAccount", "Account_ParentAccount", value);
                }
                else
                {
                    ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Account>("DemoCenter.Entity_v2.FK_Accounts_Parent_Account_Accounts_Id_Accounts_ParentAccount", "Account_ParentAccount").Value = null;
                }
            }
        }

    	/// <summary>
    	/// Collection end of the relationship between Account and Contact. Its role name "Contacts"
    	/// differs from the context's Contacts set, even though the two share a name.
    	/// </summary>
    	[DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("DemoCenter.Entity_v2", "FK_Contacts_Account_Accounts_Id_Contacts_Account", "Contacts")]
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        public virtual EntityCollection<Contact> Contacts
        {
            get
            {
                // Returns the manager's tracked collection of related Contact objects; lazy
                // loading fills it on first access when the account is attached.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Contact>("DemoCenter.Entity_v2.FK_Contacts_Account_Accounts_Id_Contacts_Account", "Contacts");
            }
            set
            {
                // As with Accounts_ParentAccount, null is ignored and a non-null collection is
                // installed through InitializeRelatedCollection.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Contact>("DemoCenter.Entity_v2.FK_Contacts_Account_Accounts_Id_Contacts_Account", "Contacts", value);
                }
            }
        }
    }
}
