/*
 * Defines a Contact record for the Entity Framework object-services layer: a class derived from
 * EntityObject. Its scalar properties map to the columns of a Contact entity, and its Account
 * properties follow a foreign-key association to an Account entity. Every scalar setter runs the
 * same sequence: compare with the stored field, call an OnXChanging hook, report the pending
 * change, store the value through StructuralObject.SetValidValue, report the completed change,
 * then call an OnXChanged hook. These reports feed the context's change tracker and the
 * PropertyChanging and PropertyChanged events, so a later save sees edits made through these
 * properties. CreateContact builds a detached instance by assigning the four non-nullable values
 * through those same setters.
 */
namespace DemoCenter.Entity
{
    #region Entities
    #region Contact

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="DemoCenter.Entity", Name="Contact")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public partial class Contact : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new Contact object.
        /// </summary>
        /// <param name="cONTACTID">Initial value of the CONTACTID property.</param>
        /// <param name="lastName">Initial value of the LastName property.</param>
        /// <param name="createdTime">Initial value of the CreatedTime property.</param>
        /// <param name="modifiedTime">Initial value of the ModifiedTime property.</param>
        public static Contact CreateContact(global::System.String cONTACTID, global::System.String lastName, global::System.DateTime createdTime, global::System.DateTime modifiedTime)
        {
            // The parameterless constructor leaves every field at its default: null for strings
            // and nullable types, and DateTime.MinValue for the two DateTime fields. The object is
            // not attached to any ObjectContext, so the reports raised by the setters below have
            // no state entry to update yet and only raise the property-change events.
            Contact contact = new Contact();
            // Assigning through the property rather than the field keeps the hook and notification
            // sequence. The setter reaches SetValidValue only when the new value differs from the
            // field, and the field is still null here. So CreateContact(null, ...) skips the null
            // check and leaves the key null without throwing.
            contact.CONTACTID = cONTACTID;
            // The same rule applies as for the key: a null lastName equals the null field and is
            // stored without an exception. With CreateContact("C1", "Smith", t, t), the comparison
            // null != "Smith" is true, so the full setter runs and LastName becomes "Smith".
            contact.LastName = lastName;
            // The DateTime fields start at DateTime.MinValue. Passing default(DateTime) therefore
            // makes the comparison false, and no Changing hook or change report fires. Any other
            // value runs the full setter.
            contact.CreatedTime = createdTime;
            // Nothing here relates the two times: ModifiedTime may be earlier than, equal to or
            // later than CreatedTime. Passing the same t to both is accepted.
            contact.ModifiedTime = modifiedTime;
            // The optional fields remain null and the Account reference is empty. The instance
            // stays detached until some ObjectContext adds it.
            return contact;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String CONTACTID
        {
            get
            {
                // Reads the backing field directly, with no loading, tracking or conversion, so it
                // returns null until a value has been assigned.
                return _CONTACTID;
            }
            set
            {
                // String != compares contents ordinally, so assigning an equal string does
                // nothing: no hooks and no reports. Null and the empty string count as different,
                // so changing one to the other does run the full setter.
                if (_CONTACTID != value)
                {
                    // The Changing hook runs before anything is reported or stored. An
                    // implementation therefore still sees the old value in _CONTACTID and the
                    // proposed one in value. An exception thrown there leaves both the field and
                    // the change tracker untouched.
                    OnCONTACTIDChanging(value);
                    // This call comes before the assignment so the tracker can record the property
                    // as about to change while the old value is still in place. For an entity that
                    // a context tracks in a state other than Added, the tracker rejects changes to
                    // a key property with an InvalidOperationException. The key is therefore set
                    // before the entity is attached, or while it is still Added.
                    ReportPropertyChanging("CONTACTID");
                    // The false argument marks the key as non-nullable, so SetValidValue rejects
                    // null with an exception. Because of the guard above, that check is reached
                    // only when the field currently holds a non-null value, for example when
                    // changing "C1" to null.
                    _CONTACTID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                    // Reported after the store so the tracker and PropertyChanged listeners read
                    // the new value. For a tracked entity, this is where the property is recorded
                    // as modified.
                    ReportPropertyChanged("CONTACTID");
                    // The Changed hook runs last, after listeners have been told, so it can rely
                    // on the field already holding the new value.
                    OnCONTACTIDChanged();
                }
            }
        }
        /// <summary>
        /// Backing store for the entity key. It stays null until a setter or CreateContact assigns
        /// a non-null value.
        /// </summary>
        private global::System.String _CONTACTID;
        /// <summary>
        /// Partial hook declarations. If no other part of this partial class implements them, each
        /// call to them is dropped together with the evaluation of its argument, and the setter
        /// then does only the reports and the store.
        /// </summary>
        partial void OnCONTACTIDChanging(global::System.String value);
        partial void OnCONTACTIDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String ContactOwner
        {
            get
            {
                return _ContactOwner;
            }
            set
            {
                if (_ContactOwner != value)
                {
                    OnContactOwnerChanging(value);
                    ReportPropertyChanging("ContactOwner");
                    // The true argument marks ContactOwner as nullable, matching IsNullable=true
                    // in its attribute, so null is stored like any other value. Going from a
                    // non-null owner to null still runs the full sequence, because null != the old
                    // string.
                    _ContactOwner = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("ContactOwner");
                    OnContactOwnerChanged();
                }
            }
        }
        /// <summary>
        /// Backing field for ContactOwner, null until assigned. It is read by the getter and
        /// written only inside the setter's guarded block.
        /// </summary>
        private global::System.String _ContactOwner;
        partial void OnContactOwnerChanging(global::System.String value);
        partial void OnContactOwnerChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String LeadSource
        {
            get
            {
                return _LeadSource;
            }
            set
            {
                // No trimming, case folding or list of allowed values is applied; the string is
                // stored exactly as given. So "Web" and "web " are different values, and switching
                // between them counts as a change.
                if (_LeadSource != value)
                {
                    OnLeadSourceChanging(value);
                    ReportPropertyChanging("LeadSource");
                    _LeadSource = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("LeadSource");
                    OnLeadSourceChanged();
                }
            }
        }
        private global::System.String _LeadSource;
        partial void OnLeadSourceChanging(global::System.String value);
        partial void OnLeadSourceChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String FirstName
        {
            get
            {
                return _FirstName;
            }
            set
            {
                if (_FirstName != value)
                {
                    // FirstName is nullable while LastName below is not, so a contact can be
                    // stored with only a last name.
                    OnFirstNameChanging(value);
                    ReportPropertyChanging("FirstName");
                    _FirstName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("FirstName");
                    OnFirstNameChanged();
                }
            }
        }
        private global::System.String _FirstName;
        partial void OnFirstNameChanging(global::System.String value);
        partial void OnFirstNameChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String LastName
        {
            get
            {
                return _LastName;
            }
            set
            {
                if (_LastName != value)
                {
                    OnLastNameChanging(value);
                    ReportPropertyChanging("LastName");
                    // Unlike FirstName, LastName passes false. On an existing contact whose last
                    // name is "Smith", assigning null reaches this call and throws, leaving
                    // "Smith" in the field. By then OnLastNameChanging and ReportPropertyChanging
                    // have already run, but ReportPropertyChanged and OnLastNameChanged have not.
                    _LastName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("LastName");
                    OnLastNameChanged();
                }
            }
        }
        private global::System.String _LastName;
        partial void OnLastNameChanging(global::System.String value);
        partial void OnLastNameChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String AccountName
        {
            get
            {
                return _AccountName;
            }
            set
            {
                if (_AccountName != value)
                {
                    OnAccountNameChanging(value);
                    ReportPropertyChanging("AccountName");
                    // AccountName is a separate free-text value. Nothing in this class keeps it in
                    // step with ACCOUNTID or with the Account navigation property.
                    _AccountName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("AccountName");
                    OnAccountNameChanged();
                }
            }
        }
        private global::System.String _AccountName;
        partial void OnAccountNameChanging(global::System.String value);
        partial void OnAccountNameChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Email
        {
            get
            {
                return _Email;
            }
            set
            {
                // Any string is accepted and no address format is checked. The only place in this
                // class where a check can run before storage is an OnEmailChanging implementation,
                // which can throw to refuse the value.
                if (_Email != value)
                {
                    OnEmailChanging(value);
                    ReportPropertyChanging("Email");
                    _Email = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Email");
                    OnEmailChanged();
                }
            }
        }
        private global::System.String _Email;
        partial void OnEmailChanging(global::System.String value);
        partial void OnEmailChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Title
        {
            get
            {
                return _Title;
            }
            set
            {
                if (_Title != value)
                {
                    OnTitleChanging(value);
                    ReportPropertyChanging("Title");
                    _Title = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Title");
                    OnTitleChanged();
                }
            }
        }
        private global::System.String _Title;
        partial void OnTitleChanging(global::System.String value);
        partial void OnTitleChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Department
        {
            get
            {
                return _Department;
            }
            set
            {
                // Department, like Title above, is plain nullable text. Assigning it affects no
                // other property of the contact.
                if (_Department != value)
                {
                    OnDepartmentChanging(value);
                    ReportPropertyChanging("Department");
                    _Department = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Department");
                    OnDepartmentChanged();
                }
            }
        }
        private global::System.String _Department;
        partial void OnDepartmentChanging(global::System.String value);
        partial void OnDepartmentChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Phone
        {
            get
            {
                return _Phone;
            }
            set
            {
                // Phone numbers are plain strings, so "555-0100" and "5550100" are distinct
                // values, and replacing one with the other produces a change report.
                if (_Phone != value)
                {
                    OnPhoneChanging(value);
                    ReportPropertyChanging("Phone");
                    _Phone = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Phone");
                    OnPhoneChanged();
                }
            }
        }
        private global::System.String _Phone;
        partial void OnPhoneChanging(global::System.String value);
        partial void OnPhoneChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String HomePhone
        {
            get
            {
                return _HomePhone;
            }
            set
            {
                // HomePhone, OtherPhone, Fax and Mobile are independent of Phone. Setting one
                // never fills in or clears another.
                if (_HomePhone != value)
                {
                    OnHomePhoneChanging(value);
                    ReportPropertyChanging("HomePhone");
                    _HomePhone = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("HomePhone");
                    OnHomePhoneChanged();
                }
            }
        }
        private global::System.String _HomePhone;
        partial void OnHomePhoneChanging(global::System.String value);
        partial void OnHomePhoneChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String OtherPhone
        {
            get
            {
                return _OtherPhone;
            }
            set
            {
                if (_OtherPhone != value)
                {
                    OnOtherPhoneChanging(value);
                    ReportPropertyChanging("OtherPhone");
                    _OtherPhone = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("OtherPhone");
                    OnOtherPhoneChanged();
                }
            }
        }
        private global::System.String _OtherPhone;
        partial void OnOtherPhoneChanging(global::System.String value);
        partial void OnOtherPhoneChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Fax
        {
            get
            {
                return _Fax;
            }
            set
            {
                if (_Fax != value)
                {
                    OnFaxChanging(value);
                    ReportPropertyChanging("Fax");
                    _Fax = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Fax");
                    OnFaxChanged();
                }
            }
        }
        private global::System.String _Fax;
        partial void OnFaxChanging(global::System.String value);
        partial void OnFaxChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Mobile
        {
            get
            {
                return _Mobile;
            }
            set
            {
                if (_Mobile != value)
                {
                    OnMobileChanging(value);
                    ReportPropertyChanging("Mobile");
                    _Mobile = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Mobile");
                    OnMobileChanged();
                }
            }
        }
        private global::System.String _Mobile;
        partial void OnMobileChanging(global::System.String value);
        partial void OnMobileChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> DateofBirth
        {
            get
            {
                return _DateofBirth;
            }
            set
            {
                // The lifted != on Nullable<DateTime> treats two nulls as equal and null versus
                // any date as different. Clearing a stored birth date to null therefore runs the
                // full setter, while assigning null to an unset one does nothing.
                if (_DateofBirth != value)
                {
                    OnDateofBirthChanging(value);
                    ReportPropertyChanging("DateofBirth");
                    // The overload without a nullability flag is used because the type itself
                    // carries nullability. No range check on the date is made here, so a future
                    // date is stored as given.
                    _DateofBirth = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DateofBirth");
                    OnDateofBirthChanged();
                }
            }
        }
        private global::System.Nullable<global::System.DateTime> _DateofBirth;
        partial void OnDateofBirthChanging(global::System.Nullable<global::System.DateTime> value);
        partial void OnDateofBirthChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Assistant
        {
            get
            {
                return _Assistant;
            }
            set
            {
                if (_Assistant != value)
                {
                    OnAssistantChanging(value);
                    ReportPropertyChanging("Assistant");
                    _Assistant = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Assistant");
                    OnAssistantChanged();
                }
            }
        }
        private global::System.String _Assistant;
        partial void OnAssistantChanging(global::System.String value);
        partial void OnAssistantChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String AsstPhone
        {
            get
            {
                return _AsstPhone;
            }
            set
            {
                if (_AsstPhone != value)
                {
                    OnAsstPhoneChanging(value);
                    ReportPropertyChanging("AsstPhone");
                    _AsstPhone = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("AsstPhone");
                    OnAsstPhoneChanged();
                }
            }
        }
        private global::System.String _AsstPhone;
        partial void OnAsstPhoneChanging(global::System.String value);
        partial void OnAsstPhoneChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String ReportsTo
        {
            get
            {
                return _ReportsTo;
            }
            set
            {
                // ReportsTo is held as a plain string. This class declares no navigation property
                // for it, so nothing here resolves it to another Contact.
                if (_ReportsTo != value)
                {
                    OnReportsToChanging(value);
                    ReportPropertyChanging("ReportsTo");
                    _ReportsTo = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("ReportsTo");
                    OnReportsToChanged();
                }
            }
        }
        private global::System.String _ReportsTo;
        partial void OnReportsToChanging(global::System.String value);
        partial void OnReportsToChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Boolean> EmailOptOut
        {
            get
            {
                return _EmailOptOut;
            }
            set
            {
                // Three states are possible: null, true and false. Moving from null to false
                // counts as a change, so a value that was never set stays distinguishable from an
                // explicit false.
                if (_EmailOptOut != value)
                {
                    OnEmailOptOutChanging(value);
                    ReportPropertyChanging("EmailOptOut");
                    _EmailOptOut = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmailOptOut");
                    OnEmailOptOutChanged();
                }
            }
        }
        private global::System.Nullable<global::System.Boolean> _EmailOptOut;
        partial void OnEmailOptOutChanging(global::System.Nullable<global::System.Boolean> value);
        partial void OnEmailOptOutChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String CreatedBy
        {
            get
            {
                return _CreatedBy;
            }
            set
            {
                // Not filled in automatically: CreateContact leaves it null, and no setter in this
                // class writes it.
                if (_CreatedBy != value)
                {
                    OnCreatedByChanging(value);
                    ReportPropertyChanging("CreatedBy");
                    _CreatedBy = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("CreatedBy");
                    OnCreatedByChanged();
                }
            }
        }
        private global::System.String _CreatedBy;
        partial void OnCreatedByChanging(global::System.String value);
        partial void OnCreatedByChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String SkypeID
        {
            get
            {
                return _SkypeID;
            }
            set
            {
                // SkypeID is free text with no format check; the value is stored as given.
                if (_SkypeID != value)
                {
                    OnSkypeIDChanging(value);
                    ReportPropertyChanging("SkypeID");
                    _SkypeID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("SkypeID");
                    OnSkypeIDChanged();
                }
            }
        }
        private global::System.String _SkypeID;
        partial void OnSkypeIDChanging(global::System.String value);
        partial void OnSkypeIDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String ModifiedBy
        {
            get
            {
                return _ModifiedBy;
            }
            set
            {
                // Like ModifiedTime, this keeps whatever was last assigned. Changing other
                // properties of the contact does not update it.
                if (_ModifiedBy != value)
                {
                    OnModifiedByChanging(value);
                    ReportPropertyChanging("ModifiedBy");
                    _ModifiedBy = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("ModifiedBy");
                    OnModifiedByChanged();
                }
            }
        }
        private global::System.String _ModifiedBy;
        partial void OnModifiedByChanging(global::System.String value);
        partial void OnModifiedByChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Boolean> AddtoQuickBooks
        {
            get
            {
                return _AddtoQuickBooks;
            }
            set
            {
                // Example: with the field null, assigning true runs the full setter once.
                // Assigning true again compares equal and returns without hooks or reports.
                // Assigning null afterwards runs the setter again, because true != null.
                if (_AddtoQuickBooks != value)
                {
                    OnAddtoQuickBooksChanging(value);
                    ReportPropertyChanging("AddtoQuickBooks");
                    _AddtoQuickBooks = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AddtoQuickBooks");
                    OnAddtoQuickBooksChanged();
                }
            }
        }
        private global::System.Nullable<global::System.Boolean> _AddtoQuickBooks;
        partial void OnAddtoQuickBooksChanging(global::System.Nullable<global::System.Boolean> value);
        partial void OnAddtoQuickBooksChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Salutation
        {
            get
            {
                return _Salutation;
            }
            set
            {
                // No fixed set of salutations is enforced here; any string, including the empty
                // string, is accepted.
                if (_Salutation != value)
                {
                    OnSalutationChanging(value);
                    ReportPropertyChanging("Salutation");
                    _Salutation = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Salutation");
                    OnSalutationChanged();
                }
            }
        }
        private global::System.String _Salutation;
        partial void OnSalutationChanging(global::System.String value);
        partial void OnSalutationChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String SecondaryEmail
        {
            get
            {
                return _SecondaryEmail;
            }
            set
            {
                // SecondaryEmail is independent of Email. It is neither required when Email is set
                // nor checked for being different from it.
                if (_SecondaryEmail != value)
                {
                    OnSecondaryEmailChanging(value);
                    ReportPropertyChanging("SecondaryEmail");
                    _SecondaryEmail = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("SecondaryEmail");
                    OnSecondaryEmailChanged();
                }
            }
        }
        private global::System.String _SecondaryEmail;
        partial void OnSecondaryEmailChanging(global::System.String value);
        partial void OnSecondaryEmailChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> LastActivityTime
        {
            get
            {
                return _LastActivityTime;
            }
            set
            {
                // LastActivityTime is only changed by explicit assignment; no other member of this
                // class sets it when the contact is edited.
                if (_LastActivityTime != value)
                {
                    OnLastActivityTimeChanging(value);
                    ReportPropertyChanging("LastActivityTime");
                    _LastActivityTime = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("LastActivityTime");
                    OnLastActivityTimeChanged();
                }
            }
        }
        private global::System.Nullable<global::System.DateTime> _LastActivityTime;
        partial void OnLastActivityTimeChanging(global::System.Nullable<global::System.DateTime> value);
        partial void OnLastActivityTimeChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Twitter
        {
            get
            {
                return _Twitter;
            }
            set
            {
                if (_Twitter != value)
                {
                    OnTwitterChanging(value);
                    ReportPropertyChanging("Twitter");
                    _Twitter = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Twitter");
                    OnTwitterChanged();
                }
            }
        }
        private global::System.String _Twitter;
        partial void OnTwitterChanging(global::System.String value);
        partial void OnTwitterChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String MailingStreet
        {
            get
            {
                return _MailingStreet;
            }
            set
            {
                // The Mailing and Other address fields are independent strings. Setting one never
                // copies into or clears its counterpart, for example MailingStreet and
                // OtherStreet.
                if (_MailingStreet != value)
                {
                    OnMailingStreetChanging(value);
                    ReportPropertyChanging("MailingStreet");
                    _MailingStreet = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("MailingStreet");
                    OnMailingStreetChanged();
                }
            }
        }
        private global::System.String _MailingStreet;
        partial void OnMailingStreetChanging(global::System.String value);
        partial void OnMailingStreetChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String OtherStreet
        {
            get
            {
                return _OtherStreet;
            }
            set
            {
                if (_OtherStreet != value)
                {
                    OnOtherStreetChanging(value);
                    ReportPropertyChanging("OtherStreet");
                    _OtherStreet = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("OtherStreet");
                    OnOtherStreetChanged();
                }
            }
        }
        private global::System.String _OtherStreet;
        partial void OnOtherStreetChanging(global::System.String value);
        partial void OnOtherStreetChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String MailingCity
        {
            get
            {
                return _MailingCity;
            }
            set
            {
                if (_MailingCity != value)
                {
                    OnMailingCityChanging(value);
                    ReportPropertyChanging("MailingCity");
                    _MailingCity = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("MailingCity");
                    OnMailingCityChanged();
                }
            }
        }
        private global::System.String _MailingCity;
        partial void OnMailingCityChanging(global::System.String value);
        partial void OnMailingCityChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String OtherCity
        {
            get
            {
                return _OtherCity;
            }
            set
            {
                if (_OtherCity != value)
                {
                    OnOtherCityChanging(value);
                    ReportPropertyChanging("OtherCity");
                    _OtherCity = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("OtherCity");
                    OnOtherCityChanged();
                }
            }
        }
        private global::System.String _OtherCity;
        partial void OnOtherCityChanging(global::System.String value);
        partial void OnOtherCityChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String MailingState
        {
            get
            {
                return _MailingState;
            }
            set
            {
                if (_MailingState != value)
                {
                    OnMailingStateChanging(value);
                    ReportPropertyChanging("MailingState");
                    _MailingState = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("MailingState");
                    OnMailingStateChanged();
                }
            }
        }
        private global::System.String _MailingState;
        partial void OnMailingStateChanging(global::System.String value);
        partial void OnMailingStateChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String OtherState
        {
            get
            {
                return _OtherState;
            }
            set
            {
                if (_OtherState != value)
                {
                    OnOtherStateChanging(value);
                    ReportPropertyChanging("OtherState");
                    _OtherState = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("OtherState");
                    OnOtherStateChanged();
                }
            }
        }
        private global::System.String _OtherState;
        partial void OnOtherStateChanging(global::System.String value);
        partial void OnOtherStateChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String MailingZip
        {
            get
            {
                return _MailingZip;
            }
            set
            {
                if (_MailingZip != value)
                {
                    OnMailingZipChanging(value);
                    ReportPropertyChanging("MailingZip");
                    _MailingZip = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("MailingZip");
                    OnMailingZipChanged();
                }
            }
        }
        private global::System.String _MailingZip;
        partial void OnMailingZipChanging(global::System.String value);
        partial void OnMailingZipChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String OtherZip
        {
            get
            {
                return _OtherZip;
            }
            set
            {
                // Postal codes are strings, so leading zeros are kept, and "01234" and "1234" are
                // distinct values.
                if (_OtherZip != value)
                {
                    OnOtherZipChanging(value);
                    ReportPropertyChanging("OtherZip");
                    _OtherZip = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("OtherZip");
                    OnOtherZipChanged();
                }
            }
        }
        private global::System.String _OtherZip;
        partial void OnOtherZipChanging(global::System.String value);
        partial void OnOtherZipChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String MailingCountry
        {
            get
            {
                return _MailingCountry;
            }
            set
            {
                if (_MailingCountry != value)
                {
                    OnMailingCountryChanging(value);
                    ReportPropertyChanging("MailingCountry");
                    _MailingCountry = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("MailingCountry");
                    OnMailingCountryChanged();
                }
            }
        }
        private global::System.String _MailingCountry;
        partial void OnMailingCountryChanging(global::System.String value);
        partial void OnMailingCountryChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String OtherCountry
        {
            get
            {
                return _OtherCountry;
            }
            set
            {
                // OtherCountry and MailingCountry are compared and stored separately; no list of
                // allowed country values is applied.
                if (_OtherCountry != value)
                {
                    OnOtherCountryChanging(value);
                    ReportPropertyChanging("OtherCountry");
                    _OtherCountry = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("OtherCountry");
                    OnOtherCountryChanged();
                }
            }
        }
        private global::System.String _OtherCountry;
        partial void OnOtherCountryChanging(global::System.String value);
        partial void OnOtherCountryChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Description
        {
            get
            {
                return _Description;
            }
            set
            {
                if (_Description != value)
                {
                    OnDescriptionChanging(value);
                    ReportPropertyChanging("Description");
                    // No length limit is applied by this setter, and the text is stored as given,
                    // including leading or trailing whitespace.
                    _Description = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Description");
                    OnDescriptionChanged();
                }
            }
        }
        private global::System.String _Description;
        partial void OnDescriptionChanging(global::System.String value);
        partial void OnDescriptionChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime CreatedTime
        {
            get
            {
                return _CreatedTime;
            }
            set
            {
                // DateTime != compares only Ticks and ignores Kind. Replacing a value with one
                // that has the same tick count but a different Kind is not seen as a change, and
                // no report is raised.
                if (_CreatedTime != value)
                {
                    OnCreatedTimeChanging(value);
                    ReportPropertyChanging("CreatedTime");
                    // This overload returns the value it is given. Non-nullability comes from the
                    // DateTime type itself rather than from a flag.
                    _CreatedTime = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("CreatedTime");
                    OnCreatedTimeChanged();
                }
            }
        }
        private global::System.DateTime _CreatedTime;
        partial void OnCreatedTimeChanging(global::System.DateTime value);
        partial void OnCreatedTimeChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime ModifiedTime
        {
            get
            {
                return _ModifiedTime;
            }
            set
            {
                // No other setter in this class touches ModifiedTime, so it keeps whatever was
                // last assigned even after other properties change.
                if (_ModifiedTime != value)
                {
                    OnModifiedTimeChanging(value);
                    ReportPropertyChanging("ModifiedTime");
                    _ModifiedTime = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ModifiedTime");
                    OnModifiedTimeChanged();
                }
            }
        }
        private global::System.DateTime _ModifiedTime;
        partial void OnModifiedTimeChanging(global::System.DateTime value);
        partial void OnModifiedTimeChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String ACCOUNTID
        {
            get
            {
                return _ACCOUNTID;
            }
            set
            {
                // This scalar and the Account navigation property below both describe the link to
                // an account, but nothing in this class keeps them in step. Assigning ACCOUNTID
                // leaves the Account reference as it was, and assigning Account does not write
                // _ACCOUNTID here.
                if (_ACCOUNTID != value)
                {
                    OnACCOUNTIDChanging(value);
                    ReportPropertyChanging("ACCOUNTID");
                    _ACCOUNTID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("ACCOUNTID");
                    OnACCOUNTIDChanged();
                }
            }
        }
        private global::System.String _ACCOUNTID;
        partial void OnACCOUNTIDChanging(global::System.String value);
        partial void OnACCOUNTIDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String CAMPAIGNID
        {
            get
            {
                return _CAMPAIGNID;
            }
            set
            {
                // Stored as a plain nullable string. The class declares no navigation property for
                // it, so there is no related object to resolve from here.
                if (_CAMPAIGNID != value)
                {
                    OnCAMPAIGNIDChanging(value);
                    ReportPropertyChanging("CAMPAIGNID");
                    _CAMPAIGNID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("CAMPAIGNID");
                    OnCAMPAIGNIDChanged();
                }
            }
        }
        private global::System.String _CAMPAIGNID;
        partial void OnCAMPAIGNIDChanging(global::System.String value);
        partial void OnCAMPAIGNIDChanged();
        #endregion
    
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("DemoCenter.Entity", "FK_Contacts_ACCOUNTID_Accounts_ACCOUNTID_Contacts_Account", "Account")]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        public global::DemoCenter.Entity.Account Account
        {
            // Account is a DataMember but is marked XmlIgnore and SoapIgnore. DataContract
            // serialization writes the related Account, while the XML serializer and SOAP
            // formatting skip it. IsReference=true on the class lets a graph that points back to
            // the same Contact write each object once.
            get
            {
                // Resolves the association by name. The relationship name and the "Account" role
                // must match the conceptual model, the same strings as in the attribute above, or
                // the lookup fails. Value is whatever Account the reference currently holds, which
                // is null when none is related or none has been loaded.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::DemoCenter.Entity.Account>("DemoCenter.Entity.FK_Contacts_ACCOUNTID_Accounts_ACCOUNTID_Contacts_Account", "Account").Value;
            }
            // Assigning through Value changes the relationship itself: a new Account replaces the
            // old one, and null removes the link without deleting either entity.
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::DemoCenter.Entity.Account>("DemoCenter.Entity.FK_Contacts_ACCOUNTID_Accounts_ACCOUNTID_Contacts_Account", "Account").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<global::DemoCenter.Entity.Account> AccountReference
        {
            // The cast reaches the RelationshipManager that EntityObject exposes through the
            // IEntityWithRelationships interface. The relationship name here is the same string
            // used by Account, so renaming the association means changing every copy.
            get
            {
                // Returns the EntityReference object rather than its Value, which gives access to
                // members such as Load and IsLoaded.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::DemoCenter.Entity.Account>("DemoCenter.Entity.FK_Contacts_ACCOUNTID_Accounts_ACCOUNTID_Contacts_Account", "Account");
            }
            set
            {
                // A non-null reference is installed with InitializeRelatedReference, as when a
                // deserialized graph supplies its own reference object. Null does not remove the
                // reference object but clears its Value, which severs the relationship to any
                // Account.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<global::DemoCenter.Entity.Account>("DemoCenter.Entity.FK_Contacts_ACCOUNTID_Accounts_ACCOUNTID_Contacts_Account", "Account", value);
                }
                else
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::DemoCenter.Entity.Account>("DemoCenter.Entity.FK_Contacts_ACCOUNTID_Accounts_ACCOUNTID_Contacts_Account", "Account").Value = null;
                }
            }
        }

        #endregion
    }

    #endregion

    #endregion

}
