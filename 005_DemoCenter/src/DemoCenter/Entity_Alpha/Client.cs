/*
 * Maps one client record of the entity model onto a change-tracked object. Each scalar property
 * keeps a private backing field. Its setter compares the old and new value, then wraps the write
 * in ReportPropertyChanging and ReportPropertyChanged so that the owning ObjectContext sees the
 * edit. Values pass through StructuralObject.SetValidValue, which for strings enforces the
 * IsNullable flag passed to it. CreateClient fills the properties the model marks non-nullable,
 * using those same setters. Invoices has no field of its own and reads the related invoices
 * through the relationship manager, so its contents come from the context.
 */
namespace DemoCenter.Entity_Alpha
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;

    /// <summary>
    /// The EDM attribute ties this class to the model type by namespace and name, and both must
    /// match the conceptual model. IsReference=true on the data contract makes the serializer write
    /// each Client once and refer back to it afterwards, so an object graph that leads back to the
    /// same Client serializes without endless recursion.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="DemoCenter.Entity_Alpha", Name="Client")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class Client : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new Client object.
        /// </summary>
        /// <param name="id">Initial value of Id.</param>
        /// <param name="username">Initial value of Username.</param>
        /// <param name="currencyCode">Initial value of CurrencyCode.</param>
        /// <param name="language">Initial value of Language.</param>
        /// <param name="organization">Initial value of Organization.</param>
        /// <param name="accountingSystemId">Initial value of AccountingSystemId.</param>
        /// <param name="numLogins">Initial value of NumLogins.</param>
        /// <param name="signupDate">Initial value of SignupDate.</param>
        /// <param name="updated">Initial value of Updated.</param>
        /// <param name="state">Initial value of State.</param>
        public static Client CreateClient(global::System.Int32 id, global::System.String username, global::System.String currencyCode, global::System.String language, global::System.String organization, global::System.String accountingSystemId, global::System.Int32 numLogins, global::System.DateTime signupDate, global::System.DateTime updated, global::System.String state)
        {
            // A fresh Client starts with null strings, 0 for Id and NumLogins, and
            // DateTime.MinValue for the dates. Each setter skips its body when the new value
            // equals the current one. So passing null for username here leaves it null, and the
            // non-null check in SetValidValue never runs.
            Client client = new Client();
            client.Id = id;
            client.Username = username;
            client.CurrencyCode = currencyCode;
            client.Language = language;
            client.Organization = organization;
            client.AccountingSystemId = accountingSystemId;
            client.NumLogins = numLogins;
            client.SignupDate = signupDate;
            client.Updated = updated;
            client.State = state;
            // The returned object is not yet known to any context, and nothing tracks it until it
            // is added, for example through MEntities.AddToClients.
            return client;
        }

        #endregion
        #region Primitive Properties

        /// <summary>
        /// Id is the entity key, the value the context uses to tell Client objects apart. Two
        /// Clients tracked by one context cannot share it, so it should be settled before the
        /// object is attached.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public virtual global::System.Int32 Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // Assigning the current value skips the whole body, so no change events fire and
                // the property does not count as modified. For example, setting Id from 5 to 5
                // leaves the entity state as it was.
                if (_Id != value)
                {
                    // Changing must come before the field write and Changed after it. The context
                    // takes the original value on the first call and marks the property modified
                    // on the second, so dropping or swapping either call leaves change tracking
                    // out of step with the field.
                    ReportPropertyChanging("Id");
                    // For an Int32 there is no null to reject, so SetValidValue stores the value
                    // unchanged and any Int32, negatives included, is accepted.
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private global::System.Int32 _Id;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public virtual global::System.String Username
        {
            get
            {
                return _Username;
            }
            set
            {
                // String != compares contents, not instances, so assigning a different string
                // object with the same text is not a change and raises no events.
                if (_Username != value)
                {
                    ReportPropertyChanging("Username");
                    // The false flag makes SetValidValue throw a ConstraintException when value is
                    // null. The guard above lets that only happen when the current value is
                    // non-null. An empty string passes, since only null is checked.
                    _Username = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Username");
                }
            }
        }
        private global::System.String _Username;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public virtual global::System.String BusinessPhone
        {
            get
            {
                return _BusinessPhone;
            }
            set
            {
                if (_BusinessPhone != value)
                {
                    ReportPropertyChanging("BusinessPhone");
                    // The flag passed here matches IsNullable=true on the attribute, so null is
                    // accepted and simply clears the number. A change is reported only when some
                    // text was there before.
                    _BusinessPhone = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("BusinessPhone");
                }
            }
        }
        private global::System.String _BusinessPhone;

        /// <summary>
        /// Optional free text with the same pattern as BusinessPhone. The setter checks no length,
        /// format or list of allowed values.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public virtual global::System.String CompanyIndustry
        {
            get
            {
                return _CompanyIndustry;
            }
            set
            {
                if (_CompanyIndustry != value)
                {
                    ReportPropertyChanging("CompanyIndustry");
                    _CompanyIndustry = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("CompanyIndustry");
                }
            }
        }
        private global::System.String _CompanyIndustry;

        /// <summary>
        /// CompanySize is kept as a string, not a number. So "10" and "10 " are different values,
        /// and switching between them reports a change.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public virtual global::System.String CompanySize
        {
            get
            {
                return _CompanySize;
            }
            set
            {
                if (_CompanySize != value)
                {
                    ReportPropertyChanging("CompanySize");
                    _CompanySize = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("CompanySize");
                }
            }
        }
        private global::System.String _CompanySize;

        /// <summary>
        /// Required like Username. CreateClient takes it as a parameter, and its setter throws on
        /// null whenever a non-null code is already stored.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public virtual global::System.String CurrencyCode
        {
            get
            {
                return _CurrencyCode;
            }
            set
            {
                if (_CurrencyCode != value)
                {
                    ReportPropertyChanging("CurrencyCode");
                    _CurrencyCode = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("CurrencyCode");
                }
            }
        }
        private global::System.String _CurrencyCode;

        /// <summary>
        /// Email is stored exactly as given, with no trimming, case folding or format check. "A@x"
        /// and "a@x" therefore count as different values, and moving between them raises change
        /// events.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public virtual global::System.String Email
        {
            get
            {
                return _Email;
            }
            set
            {
                if (_Email != value)
                {
                    ReportPropertyChanging("Email");
                    _Email = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Email");
                }
            }
        }
        private global::System.String _Email;

        /// <summary>
        /// Fax, HomePhone and MobilePhone follow the BusinessPhone pattern. Each is an optional
        /// string whose setter accepts null and reports a change only when the text differs.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public virtual global::System.String Fax
        {
            get
            {
                return _Fax;
            }
            set
            {
                if (_Fax != value)
                {
                    ReportPropertyChanging("Fax");
                    _Fax = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Fax");
                }
            }
        }
        private global::System.String _Fax;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public virtual global::System.String HomePhone
        {
            get
            {
                return _HomePhone;
            }
            set
            {
                if (_HomePhone != value)
                {
                    ReportPropertyChanging("HomePhone");
                    _HomePhone = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("HomePhone");
                }
            }
        }
        private global::System.String _HomePhone;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public virtual global::System.String MobilePhone
        {
            get
            {
                return _MobilePhone;
            }
            set
            {
                if (_MobilePhone != value)
                {
                    ReportPropertyChanging("MobilePhone");
                    _MobilePhone = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("MobilePhone");
                }
            }
        }
        private global::System.String _MobilePhone;

        /// <summary>
        /// FirstName and LastName are separate optional strings, and nothing here requires either
        /// one. Both may be null at once, so code that builds a name from them must handle that.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public virtual global::System.String FirstName
        {
            get
            {
                return _FirstName;
            }
            set
            {
                if (_FirstName != value)
                {
                    ReportPropertyChanging("FirstName");
                    _FirstName = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("FirstName");
                }
            }
        }
        private global::System.String _FirstName;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public virtual global::System.String LastName
        {
            get
            {
                return _LastName;
            }
            set
            {
                if (_LastName != value)
                {
                    ReportPropertyChanging("LastName");
                    _LastName = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("LastName");
                }
            }
        }
        private global::System.String _LastName;

        /// <summary>
        /// Language is required in the model and is taken by CreateClient. Its setter passes false
        /// to SetValidValue, so null is refused once a value is held.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public virtual global::System.String Language
        {
            get
            {
                return _Language;
            }
            set
            {
                if (_Language != value)
                {
                    ReportPropertyChanging("Language");
                    _Language = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Language");
                }
            }
        }
        private global::System.String _Language;

        /// <summary>
        /// Note is optional, unbounded text as far as this setter goes. Null clears it.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public virtual global::System.String Note
        {
            get
            {
                return _Note;
            }
            set
            {
                if (_Note != value)
                {
                    ReportPropertyChanging("Note");
                    _Note = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Note");
                }
            }
        }
        private global::System.String _Note;

        /// <summary>
        /// Organization is non-nullable in the model while the personal name fields are not, which
        /// is why CreateClient asks for it and not for FirstName or LastName.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public virtual global::System.String Organization
        {
            get
            {
                return _Organization;
            }
            set
            {
                if (_Organization != value)
                {
                    ReportPropertyChanging("Organization");
                    _Organization = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Organization");
                }
            }
        }
        private global::System.String _Organization;

        /// <summary>
        /// The Primary fields (City, Code, Country, Province, Street, Street2) make up one address,
        /// and the Secondary fields make up a second. Each part is its own optional string, so a
        /// partly filled address is accepted.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public virtual global::System.String PrimaryCity
        {
            get
            {
                return _PrimaryCity;
            }
            set
            {
                if (_PrimaryCity != value)
                {
                    ReportPropertyChanging("PrimaryCity");
                    _PrimaryCity = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PrimaryCity");
                }
            }
        }
        private global::System.String _PrimaryCity;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public virtual global::System.String PrimaryCode
        {
            get
            {
                return _PrimaryCode;
            }
            set
            {
                if (_PrimaryCode != value)
                {
                    ReportPropertyChanging("PrimaryCode");
                    // Each address part reports its own change events. Editing all six primary
                    // parts therefore raises six Changing and Changed pairs, not one for the
                    // address.
                    _PrimaryCode = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PrimaryCode");
                }
            }
        }
        private global::System.String _PrimaryCode;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public virtual global::System.String PrimaryCountry
        {
            get
            {
                return _PrimaryCountry;
            }
            set
            {
                if (_PrimaryCountry != value)
                {
                    ReportPropertyChanging("PrimaryCountry");
                    _PrimaryCountry = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PrimaryCountry");
                }
            }
        }
        private global::System.String _PrimaryCountry;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public virtual global::System.String PrimaryProvince
        {
            get
            {
                return _PrimaryProvince;
            }
            set
            {
                if (_PrimaryProvince != value)
                {
                    ReportPropertyChanging("PrimaryProvince");
                    _PrimaryProvince = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PrimaryProvince");
                }
            }
        }
        private global::System.String _PrimaryProvince;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public virtual global::System.String PrimaryStreet
        {
            get
            {
                return _PrimaryStreet;
            }
            set
            {
                if (_PrimaryStreet != value)
                {
                    ReportPropertyChanging("PrimaryStreet");
                    _PrimaryStreet = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PrimaryStreet");
                }
            }
        }
        private global::System.String _PrimaryStreet;

        /// <summary>
        /// Street2 is a second street line and, like Street, may be null on its own.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public virtual global::System.String PrimaryStreet2
        {
            get
            {
                return _PrimaryStreet2;
            }
            set
            {
                if (_PrimaryStreet2 != value)
                {
                    ReportPropertyChanging("PrimaryStreet2");
                    _PrimaryStreet2 = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PrimaryStreet2");
                }
            }
        }
        private global::System.String _PrimaryStreet2;

        /// <summary>
        /// The secondary address mirrors the primary one field for field. Nothing keeps the two in
        /// step or requires the secondary one to be filled.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public virtual global::System.String SecondaryCity
        {
            get
            {
                return _SecondaryCity;
            }
            set
            {
                if (_SecondaryCity != value)
                {
                    ReportPropertyChanging("SecondaryCity");
                    _SecondaryCity = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("SecondaryCity");
                }
            }
        }
        private global::System.String _SecondaryCity;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public virtual global::System.String SecondaryCode
        {
            get
            {
                return _SecondaryCode;
            }
            set
            {
                if (_SecondaryCode != value)
                {
                    ReportPropertyChanging("SecondaryCode");
                    _SecondaryCode = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("SecondaryCode");
                }
            }
        }
        private global::System.String _SecondaryCode;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public virtual global::System.String SecondaryCountry
        {
            get
            {
                return _SecondaryCountry;
            }
            set
            {
                if (_SecondaryCountry != value)
                {
                    ReportPropertyChanging("SecondaryCountry");
                    _SecondaryCountry = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("SecondaryCountry");
                }
            }
        }
        private global::System.String _SecondaryCountry;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public virtual global::System.String SecondaryProvince
        {
            get
            {
                return _SecondaryProvince;
            }
            set
            {
                if (_SecondaryProvince != value)
                {
                    ReportPropertyChanging("SecondaryProvince");
                    _SecondaryProvince = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("SecondaryProvince");
                }
            }
        }
        private global::System.String _SecondaryProvince;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public virtual global::System.String SecondaryStreet
        {
            get
            {
                return _SecondaryStreet;
            }
            set
            {
                if (_SecondaryStreet != value)
                {
                    ReportPropertyChanging("SecondaryStreet");
                    _SecondaryStreet = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("SecondaryStreet");
                }
            }
        }
        private global::System.String _SecondaryStreet;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public virtual global::System.String SecondaryStreet2
        {
            get
            {
                return _SecondaryStreet2;
            }
            set
            {
                if (_SecondaryStreet2 != value)
                {
                    ReportPropertyChanging("SecondaryStreet2");
                    _SecondaryStreet2 = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("SecondaryStreet2");
                }
            }
        }
        private global::System.String _SecondaryStreet2;

        /// <summary>
        /// PrefersEmail is a three-state flag: true, false, or null for unset. Null is distinct
        /// from false.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public virtual Nullable<global::System.Boolean> PrefersEmail
        {
            get
            {
                return _PrefersEmail;
            }
            set
            {
                // Nullable comparison treats null and false as different, so going from null to
                // false reports a change, while null to null does not.
                if (_PrefersEmail != value)
                {
                    ReportPropertyChanging("PrefersEmail");
                    // The Nullable<bool> overload of SetValidValue accepts null, in line with
                    // IsNullable=true above.
                    _PrefersEmail = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PrefersEmail");
                }
            }
        }
        private Nullable<global::System.Boolean> _PrefersEmail;

        /// <summary>
        /// PrefersGmail is independent of PrefersEmail. The setters do not keep the two consistent,
        /// so both may be true at once.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public virtual Nullable<global::System.Boolean> PrefersGmail
        {
            get
            {
                return _PrefersGmail;
            }
            set
            {
                if (_PrefersGmail != value)
                {
                    ReportPropertyChanging("PrefersGmail");
                    _PrefersGmail = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PrefersGmail");
                }
            }
        }
        private Nullable<global::System.Boolean> _PrefersGmail;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public virtual global::System.String VatName
        {
            get
            {
                return _VatName;
            }
            set
            {
                if (_VatName != value)
                {
                    ReportPropertyChanging("VatName");
                    _VatName = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("VatName");
                }
            }
        }
        private global::System.String _VatName;

        /// <summary>
        /// VatNumber holds the number as int?. A value such as 007 is stored as 7, anything outside
        /// the Int32 range cannot be held, and null means no number.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public virtual Nullable<global::System.Int32> VatNumber
        {
            get
            {
                return _VatNumber;
            }
            set
            {
                if (_VatNumber != value)
                {
                    ReportPropertyChanging("VatNumber");
                    _VatNumber = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("VatNumber");
                }
            }
        }
        private Nullable<global::System.Int32> _VatNumber;

        /// <summary>
        /// AccountingSystemId is a required string, not a number, and CreateClient takes it. Its
        /// setter refuses null once a value is held.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public virtual global::System.String AccountingSystemId
        {
            get
            {
                return _AccountingSystemId;
            }
            set
            {
                if (_AccountingSystemId != value)
                {
                    ReportPropertyChanging("AccountingSystemId");
                    _AccountingSystemId = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("AccountingSystemId");
                }
            }
        }
        private global::System.String _AccountingSystemId;

        /// <summary>
        /// NumLogins is a required Int32. The setter accepts any value, including negatives, and
        /// adding 1 to Int32.MaxValue in an unchecked context wraps to Int32.MinValue before it
        /// arrives here.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public virtual global::System.Int32 NumLogins
        {
            get
            {
                return _NumLogins;
            }
            set
            {
                if (_NumLogins != value)
                {
                    ReportPropertyChanging("NumLogins");
                    _NumLogins = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("NumLogins");
                }
            }
        }
        private global::System.Int32 _NumLogins;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public virtual global::System.DateTime SignupDate
        {
            get
            {
                return _SignupDate;
            }
            set
            {
                // DateTime != compares ticks only and ignores Kind. Assigning a value with equal
                // ticks but a different Kind is therefore not a change, and the new Kind is not
                // stored.
                if (_SignupDate != value)
                {
                    ReportPropertyChanging("SignupDate");
                    _SignupDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("SignupDate");
                }
            }
        }
        private global::System.DateTime _SignupDate;

        /// <summary>
        /// LastActivity is stored as a string, not a date. It is compared as text, and its values
        /// do not sort by time.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public virtual global::System.String LastActivity
        {
            get
            {
                return _LastActivity;
            }
            set
            {
                if (_LastActivity != value)
                {
                    ReportPropertyChanging("LastActivity");
                    _LastActivity = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("LastActivity");
                }
            }
        }
        private global::System.String _LastActivity;

        /// <summary>
        /// LastLogin is DateTime?, so null means no recorded login. Unlike SignupDate, CreateClient
        /// does not require it.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public virtual Nullable<global::System.DateTime> LastLogin
        {
            get
            {
                return _LastLogin;
            }
            set
            {
                if (_LastLogin != value)
                {
                    ReportPropertyChanging("LastLogin");
                    _LastLogin = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("LastLogin");
                }
            }
        }
        private Nullable<global::System.DateTime> _LastLogin;

        /// <summary>
        /// Updated is a required DateTime, but none of the other setters touch it. It changes only
        /// when assigned directly.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public virtual global::System.DateTime Updated
        {
            get
            {
                return _Updated;
            }
            set
            {
                if (_Updated != value)
                {
                    ReportPropertyChanging("Updated");
                    _Updated = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Updated");
                }
            }
        }
        private global::System.DateTime _Updated;

        /// <summary>
        /// State is a required string. The setter accepts any non-null text, so it enforces no set
        /// of allowed states.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public virtual global::System.String State
        {
            get
            {
                return _State;
            }
            set
            {
                if (_State != value)
                {
                    ReportPropertyChanging("State");
                    _State = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("State");
                }
            }
        }
        private global::System.String _State;

        #endregion


        #region Navigation Properties
    
        /// <summary>
        /// XmlIgnore and SoapIgnore keep the collection out of XML and SOAP serialization, while
        /// DataMember keeps it in data contract serialization. The relationship name in this
        /// attribute must match the name the getter and setter pass to the relationship manager.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("DemoCenter.Entity_Alpha", "FK_Invoice_Customerid_Client_Id_Invoices_Client", "Invoices")]
        public virtual EntityCollection<Invoice> Invoices
        {
            get
            {
                // Nothing is cached here. Each read asks the relationship manager for the Invoices
                // end of the relationship, keyed by the namespace-qualified name. With lazy
                // loading on in MEntities, reading it on a tracked Client can load the invoices
                // from the store.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Invoice>("DemoCenter.Entity_Alpha.FK_Invoice_Customerid_Client_Id_Invoices_Client", "Invoices");
            }
            set
            {
                // A null assignment is ignored and leaves the current collection in place. A
                // non-null collection is passed to InitializeRelatedCollection, which is how a
                // deserialized collection gets attached to this entity.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Invoice>("DemoCenter.Entity_Alpha.FK_Invoice_Customerid_Client_Id_Invoices_Client", "Invoices", value);
                }
            }
        }

        #endregion

    }
}
