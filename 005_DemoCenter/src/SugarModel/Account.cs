/*
 * Account is an Entity Framework entity that keeps one record's column values in private backing
 * fields and exposes each through a property that reports edits to the change tracker. Each scalar
 * setter compares the new value with the field. Only when they differ does it call
 * ReportPropertyChanging, store the value through StructuralObject.SetValidValue, then call
 * ReportPropertyChanged. Id is the entity key and the only value CreateAccount sets; every other
 * field starts null. Navigation properties keep no fields of their own: they reach the related
 * Campaign, and the accounts of a self-referencing association, through the RelationshipManager,
 * found by association and role name strings.
 */
namespace SugarModel
{
    #region Entities

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="SugarModel", Name="Account")]
    [global::System.Serializable()]
    public class Account : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new Account object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        public static Account CreateAccount(global::System.Guid id)
        {
            // Builds the object with the parameterless constructor, so every field except the key
            // stays at its default, which is null for all the nullable and string fields. Nothing
            // here adds the object to a context, so it is saved only after a caller adds it.
            Account account = new Account();
            // Goes through the Id property rather than _Id, so the key setter's inequality test
            // and both notifications run. No context tracks the new object yet, so no modified
            // state is recorded for it.
            account.Id = id;
            // The caller gets the only reference to the new object; a second call with the same id
            // yields a separate object carrying the same key.
            return account;
        }

        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Boolean> MyFavorite
        {
            // Returns the backing field as it is; null whenever nothing non-null has been assigned
            // since construction or since the row was read.
            get
            {
                return _MyFavorite;
            }
            set
            {
                // Lifted inequality on bool?: null versus null is equal, null versus false is not.
                // Example: with _MyFavorite null, assigning false passes this test and both
                // notifications fire. Assigning null afterwards passes again, while assigning
                // false twice fires only once.
                if (_MyFavorite != value)
                {
                    // Has to run before the field changes, so the tracker and PropertyChanging
                    // listeners see the old value. The string must match the property's model
                    // name; an unmatched name makes Entity Framework throw.
                    ReportPropertyChanging("MyFavorite");
                    // For a nullable value type, SetValidValue hands the value back unchanged, so
                    // null is stored as null; the call keeps every scalar setter in the same
                    // shape.
                    _MyFavorite = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    // Closes the pair opened by ReportPropertyChanging with the same name; calling
                    // it without that earlier call, or with a different name, makes the tracker
                    // throw. On success the property is recorded as modified and PropertyChanged
                    // is raised.
                    ReportPropertyChanged("MyFavorite");
                }
            }
        }
        /// <summary>
        /// Only the MyFavorite accessors touch this field; assigning it directly from inside the
        /// class would skip both notifications, so the tracker would not see the edit.
        /// </summary>
        private global::System.Nullable<global::System.Boolean> _MyFavorite;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Boolean> Following
        {
            get
            {
                return _Following;
            }
            set
            {
                // Example: _Following true and value true compare equal, so nothing is reported
                // and the entity's state stays as it was; true to null and null to true each count
                // as changes.
                if (_Following != value)
                {
                    ReportPropertyChanging("Following");
                    _Following = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Following");
                }
            }
        }
        /// <summary>
        /// Holds three states, true, false and null, and the setter treats any pair of different
        /// states as a change.
        /// </summary>
        private global::System.Nullable<global::System.Boolean> _Following;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Guid Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // Guid inequality compares the whole value, so assigning the same Guid again
                // leaves the key alone and raises no notification, even on a tracked entity.
                if (_Id != value)
                {
                    // Id is flagged as the entity key by EntityKeyProperty=true on its attribute.
                    // Entity Framework accepts a key change while the entity is detached or added,
                    // and throws here once it is tracked as unchanged, modified or deleted, so set
                    // Id before attaching.
                    ReportPropertyChanging("Id");
                    // A non-nullable Guid comes back from SetValidValue unchanged;
                    // IsNullable=false on the attribute matches the type, which cannot hold null.
                    _Id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        /// <summary>
        /// Backing field for the key, written in this class only through the Id setter, including
        /// the call made by CreateAccount.
        /// </summary>
        private global::System.Guid _Id;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Name
        {
            get
            {
                return _Name;
            }
            set
            {
                // String inequality compares contents, not references, and is case sensitive:
                // changing "north" to "North" counts as a change, while assigning an equal string
                // from another source does not.
                if (_Name != value)
                {
                    ReportPropertyChanging("Name");
                    // The second argument, true, marks the string as nullable, so SetValidValue
                    // lets null through; with false it would throw a ConstraintException on null.
                    // Empty and whitespace strings are stored as given, with no trimming.
                    _Name = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Name");
                }
            }
        }
        /// <summary>
        /// Null both for a new object and for a row whose column was null; nothing here supplies a
        /// default name.
        /// </summary>
        private global::System.String _Name;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> DateEntered
        {
            get
            {
                return _DateEntered;
            }
            set
            {
                // DateTime equality compares ticks and ignores Kind. Replacing a local time with a
                // UTC time that has the same ticks is therefore not treated as a change, and the
                // Kind of the old value is kept.
                if (_DateEntered != value)
                {
                    ReportPropertyChanging("DateEntered");
                    // SetValidValue returns the nullable DateTime as given; no rounding or time
                    // zone conversion happens here, so precision is whatever the caller supplies.
                    _DateEntered = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DateEntered");
                }
            }
        }
        /// <summary>
        /// Nothing in this class stamps DateEntered; callers have to assign it before saving for
        /// the column to get a value.
        /// </summary>
        private global::System.Nullable<global::System.DateTime> _DateEntered;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> DateModified
        {
            get
            {
                return _DateModified;
            }
            set
            {
                // Example: moving from 10:00 to 10:00 plus one tick is a change and marks the
                // property modified, while assigning the identical instant again is not.
                if (_DateModified != value)
                {
                    ReportPropertyChanging("DateModified");
                    _DateModified = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DateModified");
                }
            }
        }
        /// <summary>
        /// Not updated automatically when other properties change; editing Name leaves this field
        /// as it was.
        /// </summary>
        private global::System.Nullable<global::System.DateTime> _DateModified;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String ModifiedUserId
        {
            get
            {
                return _ModifiedUserId;
            }
            set
            {
                // The user id here is a string, while DocOwner and UserFavorites are Guid?; any
                // text, including text that is not a Guid, is accepted.
                if (_ModifiedUserId != value)
                {
                    ReportPropertyChanging("ModifiedUserId");
                    _ModifiedUserId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("ModifiedUserId");
                }
            }
        }
        /// <summary>
        /// Independent of ModifiedByName; changing one never updates the other.
        /// </summary>
        private global::System.String _ModifiedUserId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String ModifiedByName
        {
            get
            {
                return _ModifiedByName;
            }
            set
            {
                if (_ModifiedByName != value)
                {
                    ReportPropertyChanging("ModifiedByName");
                    _ModifiedByName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("ModifiedByName");
                }
            }
        }
        private global::System.String _ModifiedByName;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String CreatedBy
        {
            get
            {
                return _CreatedBy;
            }
            set
            {
                // CreatedBy and CreatedByName are separate columns with separate setters; neither
                // setter touches the other, so keeping the id and the name consistent is left to
                // the caller.
                if (_CreatedBy != value)
                {
                    ReportPropertyChanging("CreatedBy");
                    _CreatedBy = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("CreatedBy");
                }
            }
        }
        private global::System.String _CreatedBy;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String CreatedByName
        {
            get
            {
                return _CreatedByName;
            }
            set
            {
                if (_CreatedByName != value)
                {
                    ReportPropertyChanging("CreatedByName");
                    // Null passes through because of the true argument, so clearing the name with
                    // null is allowed and is reported as a change when a name was set.
                    _CreatedByName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("CreatedByName");
                }
            }
        }
        private global::System.String _CreatedByName;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Guid> DocOwner
        {
            get
            {
                return _DocOwner;
            }
            set
            {
                // Lifted Guid? comparison: one Guid to another, a Guid to null, or null to a Guid
                // each count as changes; null to null does not.
                if (_DocOwner != value)
                {
                    ReportPropertyChanging("DocOwner");
                    // Stores the Guid? as given; no lookup checks that it refers to an existing
                    // record.
                    _DocOwner = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DocOwner");
                }
            }
        }
        /// <summary>
        /// Typed Guid?, unlike string id fields such as AssignedUserId, so it can hold only a
        /// well-formed Guid value or null.
        /// </summary>
        private global::System.Nullable<global::System.Guid> _DocOwner;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Guid> UserFavorites
        {
            get
            {
                return _UserFavorites;
            }
            set
            {
                if (_UserFavorites != value)
                {
                    ReportPropertyChanging("UserFavorites");
                    _UserFavorites = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("UserFavorites");
                }
            }
        }
        /// <summary>
        /// Stands apart from MyFavorite: setting one leaves the other untouched, so the two can
        /// disagree.
        /// </summary>
        private global::System.Nullable<global::System.Guid> _UserFavorites;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Description
        {
            get
            {
                return _Description;
            }
            set
            {
                // String equality checks lengths first and then walks the characters, so for long
                // text of equal length the cost of this test grows with its size.
                if (_Description != value)
                {
                    ReportPropertyChanging("Description");
                    _Description = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Description");
                }
            }
        }
        private global::System.String _Description;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Boolean> Deleted
        {
            get
            {
                return _Deleted;
            }
            set
            {
                // Example: _Deleted null and value false differ, so marking an untouched record as
                // not deleted still counts as an edit and is saved.
                if (_Deleted != value)
                {
                    ReportPropertyChanging("Deleted");
                    // Only the flag is stored; this setter calls nothing that deletes the entity,
                    // so the record stays in place with Deleted set.
                    _Deleted = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Deleted");
                }
            }
        }
        /// <summary>
        /// Three states, so code reading it must handle null apart from false; Deleted == true
        /// evaluates to false when the field is null.
        /// </summary>
        private global::System.Nullable<global::System.Boolean> _Deleted;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String AssignedUserId
        {
            get
            {
                return _AssignedUserId;
            }
            set
            {
                // Example: changing AssignedUserId from "a" to "b" reports only this property;
                // AssignedUserName keeps its old text until it is set separately.
                if (_AssignedUserId != value)
                {
                    ReportPropertyChanging("AssignedUserId");
                    _AssignedUserId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("AssignedUserId");
                }
            }
        }
        private global::System.String _AssignedUserId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String AssignedUserName
        {
            get
            {
                return _AssignedUserName;
            }
            set
            {
                if (_AssignedUserName != value)
                {
                    ReportPropertyChanging("AssignedUserName");
                    _AssignedUserName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("AssignedUserName");
                }
            }
        }
        private global::System.String _AssignedUserName;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String TeamId
        {
            get
            {
                return _TeamId;
            }
            set
            {
                // TeamId, TeamSetId and TeamName are independent strings; the setters do not check
                // that the name belongs to the id or that the set contains the team.
                if (_TeamId != value)
                {
                    ReportPropertyChanging("TeamId");
                    _TeamId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("TeamId");
                }
            }
        }
        private global::System.String _TeamId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String TeamSetId
        {
            get
            {
                return _TeamSetId;
            }
            set
            {
                if (_TeamSetId != value)
                {
                    ReportPropertyChanging("TeamSetId");
                    // Null and empty are distinct values here: changing null to "" passes the
                    // inequality test and is reported as a change.
                    _TeamSetId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("TeamSetId");
                }
            }
        }
        private global::System.String _TeamSetId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String TeamName
        {
            get
            {
                return _TeamName;
            }
            set
            {
                if (_TeamName != value)
                {
                    ReportPropertyChanging("TeamName");
                    _TeamName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("TeamName");
                }
            }
        }
        private global::System.String _TeamName;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Email1
        {
            get
            {
                return _Email1;
            }
            set
            {
                // No address format check takes place; any string, including one without an @
                // sign, is stored, and InvalidEmail is not recomputed.
                if (_Email1 != value)
                {
                    ReportPropertyChanging("Email1");
                    _Email1 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Email1");
                }
            }
        }
        private global::System.String _Email1;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Boolean> InvalidEmail
        {
            get
            {
                return _InvalidEmail;
            }
            set
            {
                // A flag stored beside Email1 rather than derived from it; changing Email1 leaves
                // this value as it was.
                if (_InvalidEmail != value)
                {
                    ReportPropertyChanging("InvalidEmail");
                    _InvalidEmail = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("InvalidEmail");
                }
            }
        }
        private global::System.Nullable<global::System.Boolean> _InvalidEmail;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Boolean> EmailOptOut
        {
            get
            {
                return _EmailOptOut;
            }
            set
            {
                // Example: null to true counts as a change and is reported. The setter stores null
                // unchanged, so code that treats null as not opted out must decide so itself.
                if (_EmailOptOut != value)
                {
                    ReportPropertyChanging("EmailOptOut");
                    _EmailOptOut = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmailOptOut");
                }
            }
        }
        private global::System.Nullable<global::System.Boolean> _EmailOptOut;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String EmailAddressesNonPrimary
        {
            get
            {
                return _EmailAddressesNonPrimary;
            }
            set
            {
                // Held as one string; this class neither splits it into addresses nor checks
                // separators, so the stored text is exactly what was assigned.
                if (_EmailAddressesNonPrimary != value)
                {
                    ReportPropertyChanging("EmailAddressesNonPrimary");
                    _EmailAddressesNonPrimary = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("EmailAddressesNonPrimary");
                }
            }
        }
        private global::System.String _EmailAddressesNonPrimary;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Facebook
        {
            get
            {
                return _Facebook;
            }
            set
            {
                // Free text with no format validation; a trailing space makes a different value
                // and a reported change.
                if (_Facebook != value)
                {
                    ReportPropertyChanging("Facebook");
                    _Facebook = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Facebook");
                }
            }
        }
        private global::System.String _Facebook;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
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
                    ReportPropertyChanging("Twitter");
                    _Twitter = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Twitter");
                }
            }
        }
        private global::System.String _Twitter;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Googleplus
        {
            get
            {
                return _Googleplus;
            }
            set
            {
                if (_Googleplus != value)
                {
                    ReportPropertyChanging("Googleplus");
                    _Googleplus = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Googleplus");
                }
            }
        }
        private global::System.String _Googleplus;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String AccountType
        {
            get
            {
                return _AccountType;
            }
            set
            {
                // Stored as free text, not as an enum, so any string passes; a misspelled type is
                // accepted and saved as it is.
                if (_AccountType != value)
                {
                    ReportPropertyChanging("AccountType");
                    _AccountType = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("AccountType");
                }
            }
        }
        private global::System.String _AccountType;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Industry
        {
            get
            {
                return _Industry;
            }
            set
            {
                if (_Industry != value)
                {
                    ReportPropertyChanging("Industry");
                    _Industry = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Industry");
                }
            }
        }
        private global::System.String _Industry;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String AnnualRevenue
        {
            get
            {
                return _AnnualRevenue;
            }
            set
            {
                // Revenue is text, not a number: "1000" and "1,000" compare unequal, so switching
                // between them is reported as a change. No arithmetic or range check is done here.
                if (_AnnualRevenue != value)
                {
                    ReportPropertyChanging("AnnualRevenue");
                    _AnnualRevenue = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("AnnualRevenue");
                }
            }
        }
        private global::System.String _AnnualRevenue;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String PhoneFax
        {
            get
            {
                return _PhoneFax;
            }
            set
            {
                // Phone numbers are strings, so formatting differences such as spaces or dashes
                // make distinct values and count as changes.
                if (_PhoneFax != value)
                {
                    ReportPropertyChanging("PhoneFax");
                    _PhoneFax = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PhoneFax");
                }
            }
        }
        private global::System.String _PhoneFax;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String BillingAddressStreet
        {
            get
            {
                return _BillingAddressStreet;
            }
            set
            {
                // Billing and shipping addresses are separate sets of fields; setting a billing
                // line copies nothing into the matching shipping line.
                if (_BillingAddressStreet != value)
                {
                    ReportPropertyChanging("BillingAddressStreet");
                    _BillingAddressStreet = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("BillingAddressStreet");
                }
            }
        }
        private global::System.String _BillingAddressStreet;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String BillingAddressStreet2
        {
            get
            {
                return _BillingAddressStreet2;
            }
            set
            {
                // Street2 through Street4 are independent of BillingAddressStreet; nothing joins
                // or splits lines, so a multi-line street assigned to BillingAddressStreet stays
                // in that one field.
                if (_BillingAddressStreet2 != value)
                {
                    ReportPropertyChanging("BillingAddressStreet2");
                    _BillingAddressStreet2 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("BillingAddressStreet2");
                }
            }
        }
        private global::System.String _BillingAddressStreet2;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String BillingAddressStreet3
        {
            get
            {
                return _BillingAddressStreet3;
            }
            set
            {
                if (_BillingAddressStreet3 != value)
                {
                    ReportPropertyChanging("BillingAddressStreet3");
                    _BillingAddressStreet3 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("BillingAddressStreet3");
                }
            }
        }
        private global::System.String _BillingAddressStreet3;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String BillingAddressStreet4
        {
            get
            {
                return _BillingAddressStreet4;
            }
            set
            {
                if (_BillingAddressStreet4 != value)
                {
                    ReportPropertyChanging("BillingAddressStreet4");
                    _BillingAddressStreet4 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("BillingAddressStreet4");
                }
            }
        }
        private global::System.String _BillingAddressStreet4;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String BillingAddressCity
        {
            get
            {
                return _BillingAddressCity;
            }
            set
            {
                if (_BillingAddressCity != value)
                {
                    ReportPropertyChanging("BillingAddressCity");
                    _BillingAddressCity = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("BillingAddressCity");
                }
            }
        }
        private global::System.String _BillingAddressCity;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String BillingAddressState
        {
            get
            {
                return _BillingAddressState;
            }
            set
            {
                if (_BillingAddressState != value)
                {
                    ReportPropertyChanging("BillingAddressState");
                    _BillingAddressState = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("BillingAddressState");
                }
            }
        }
        private global::System.String _BillingAddressState;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String BillingAddressPostalcode
        {
            get
            {
                return _BillingAddressPostalcode;
            }
            set
            {
                // Postal codes are strings, so leading zeros are kept exactly as assigned.
                if (_BillingAddressPostalcode != value)
                {
                    ReportPropertyChanging("BillingAddressPostalcode");
                    _BillingAddressPostalcode = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("BillingAddressPostalcode");
                }
            }
        }
        private global::System.String _BillingAddressPostalcode;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String BillingAddressCountry
        {
            get
            {
                return _BillingAddressCountry;
            }
            set
            {
                if (_BillingAddressCountry != value)
                {
                    ReportPropertyChanging("BillingAddressCountry");
                    _BillingAddressCountry = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("BillingAddressCountry");
                }
            }
        }
        private global::System.String _BillingAddressCountry;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Rating
        {
            get
            {
                return _Rating;
            }
            set
            {
                // Any string is accepted; the setter enforces no set of allowed ratings.
                if (_Rating != value)
                {
                    ReportPropertyChanging("Rating");
                    _Rating = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Rating");
                }
            }
        }
        private global::System.String _Rating;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String PhoneOffice
        {
            get
            {
                return _PhoneOffice;
            }
            set
            {
                if (_PhoneOffice != value)
                {
                    ReportPropertyChanging("PhoneOffice");
                    _PhoneOffice = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PhoneOffice");
                }
            }
        }
        private global::System.String _PhoneOffice;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String PhoneAlternate
        {
            get
            {
                return _PhoneAlternate;
            }
            set
            {
                if (_PhoneAlternate != value)
                {
                    ReportPropertyChanging("PhoneAlternate");
                    _PhoneAlternate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PhoneAlternate");
                }
            }
        }
        private global::System.String _PhoneAlternate;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Website
        {
            get
            {
                return _Website;
            }
            set
            {
                // Stored exactly as assigned, with no parsing; the same site written with and
                // without a scheme prefix gives two different strings and counts as a change.
                if (_Website != value)
                {
                    ReportPropertyChanging("Website");
                    _Website = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Website");
                }
            }
        }
        private global::System.String _Website;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Ownership
        {
            get
            {
                return _Ownership;
            }
            set
            {
                if (_Ownership != value)
                {
                    ReportPropertyChanging("Ownership");
                    _Ownership = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Ownership");
                }
            }
        }
        private global::System.String _Ownership;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Employees
        {
            get
            {
                return _Employees;
            }
            set
            {
                // A head count held as text, so a range such as "50-100" is accepted as readily as
                // a single number.
                if (_Employees != value)
                {
                    ReportPropertyChanging("Employees");
                    _Employees = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Employees");
                }
            }
        }
        private global::System.String _Employees;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String TickerSymbol
        {
            get
            {
                return _TickerSymbol;
            }
            set
            {
                // Case matters in the comparison, so changing lower case to upper case is reported
                // as an edit.
                if (_TickerSymbol != value)
                {
                    ReportPropertyChanging("TickerSymbol");
                    _TickerSymbol = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("TickerSymbol");
                }
            }
        }
        private global::System.String _TickerSymbol;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String ShippingAddressStreet
        {
            get
            {
                return _ShippingAddressStreet;
            }
            set
            {
                // Shipping address lines match the billing set field for field but are stored and
                // tracked separately, so each can change on its own.
                if (_ShippingAddressStreet != value)
                {
                    ReportPropertyChanging("ShippingAddressStreet");
                    _ShippingAddressStreet = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("ShippingAddressStreet");
                }
            }
        }
        private global::System.String _ShippingAddressStreet;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String ShippingAddressStreet2
        {
            get
            {
                return _ShippingAddressStreet2;
            }
            set
            {
                if (_ShippingAddressStreet2 != value)
                {
                    ReportPropertyChanging("ShippingAddressStreet2");
                    _ShippingAddressStreet2 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("ShippingAddressStreet2");
                }
            }
        }
        private global::System.String _ShippingAddressStreet2;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String ShippingAddressStreet3
        {
            get
            {
                return _ShippingAddressStreet3;
            }
            set
            {
                if (_ShippingAddressStreet3 != value)
                {
                    ReportPropertyChanging("ShippingAddressStreet3");
                    _ShippingAddressStreet3 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("ShippingAddressStreet3");
                }
            }
        }
        private global::System.String _ShippingAddressStreet3;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String ShippingAddressStreet4
        {
            get
            {
                return _ShippingAddressStreet4;
            }
            set
            {
                if (_ShippingAddressStreet4 != value)
                {
                    ReportPropertyChanging("ShippingAddressStreet4");
                    _ShippingAddressStreet4 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("ShippingAddressStreet4");
                }
            }
        }
        private global::System.String _ShippingAddressStreet4;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String ShippingAddressCity
        {
            get
            {
                return _ShippingAddressCity;
            }
            set
            {
                if (_ShippingAddressCity != value)
                {
                    ReportPropertyChanging("ShippingAddressCity");
                    _ShippingAddressCity = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("ShippingAddressCity");
                }
            }
        }
        private global::System.String _ShippingAddressCity;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String ShippingAddressState
        {
            get
            {
                return _ShippingAddressState;
            }
            set
            {
                if (_ShippingAddressState != value)
                {
                    ReportPropertyChanging("ShippingAddressState");
                    _ShippingAddressState = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("ShippingAddressState");
                }
            }
        }
        private global::System.String _ShippingAddressState;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String ShippingAddressPostalcode
        {
            get
            {
                return _ShippingAddressPostalcode;
            }
            set
            {
                if (_ShippingAddressPostalcode != value)
                {
                    ReportPropertyChanging("ShippingAddressPostalcode");
                    _ShippingAddressPostalcode = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("ShippingAddressPostalcode");
                }
            }
        }
        private global::System.String _ShippingAddressPostalcode;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String ShippingAddressCountry
        {
            get
            {
                return _ShippingAddressCountry;
            }
            set
            {
                if (_ShippingAddressCountry != value)
                {
                    ReportPropertyChanging("ShippingAddressCountry");
                    _ShippingAddressCountry = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("ShippingAddressCountry");
                }
            }
        }
        private global::System.String _ShippingAddressCountry;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Guid> ParentId
        {
            get
            {
                return _ParentId;
            }
            set
            {
                // ParentId is a plain scalar; this setter itself does not touch Account_ParentId,
                // so the scalar and the navigation reference are set by separate calls.
                if (_ParentId != value)
                {
                    ReportPropertyChanging("ParentId");
                    _ParentId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ParentId");
                }
            }
        }
        private global::System.Nullable<global::System.Guid> _ParentId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String SicCode
        {
            get
            {
                return _SicCode;
            }
            set
            {
                if (_SicCode != value)
                {
                    ReportPropertyChanging("SicCode");
                    _SicCode = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("SicCode");
                }
            }
        }
        private global::System.String _SicCode;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String DunsNum
        {
            get
            {
                return _DunsNum;
            }
            set
            {
                if (_DunsNum != value)
                {
                    ReportPropertyChanging("DunsNum");
                    _DunsNum = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("DunsNum");
                }
            }
        }
        private global::System.String _DunsNum;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String ParentName
        {
            get
            {
                return _ParentName;
            }
            set
            {
                // Stored separately from ParentId; changing the parent id leaves this text
                // unchanged.
                if (_ParentName != value)
                {
                    ReportPropertyChanging("ParentName");
                    _ParentName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("ParentName");
                }
            }
        }
        private global::System.String _ParentName;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Guid> CampaignId
        {
            get
            {
                return _CampaignId;
            }
            set
            {
                // Like ParentId, a scalar kept apart from the Campaign navigation property; this
                // setter itself does not change which Campaign object the relationship manager
                // holds.
                if (_CampaignId != value)
                {
                    ReportPropertyChanging("CampaignId");
                    _CampaignId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("CampaignId");
                }
            }
        }
        private global::System.Nullable<global::System.Guid> _CampaignId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String CampaignName
        {
            get
            {
                return _CampaignName;
            }
            set
            {
                if (_CampaignName != value)
                {
                    ReportPropertyChanging("CampaignName");
                    _CampaignName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("CampaignName");
                }
            }
        }
        private global::System.String _CampaignName;

        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("SugarModel", "FK_Accounts_campaign_id_Campaigns_id_campaign_accounts", "Campaign")]
        [global::System.Xml.Serialization.SoapIgnore]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Campaign Campaign
        {
            // XmlIgnore and SoapIgnore keep the XML and SOAP serializers off this property, while
            // DataMember lets DataContractSerializer write it. With IsReference=true on the class,
            // an object reached twice, as in a chain of related accounts, is written once and
            // referenced after that.
            get
            {
                // The cast is needed because RelationshipManager is reached through the
                // IEntityWithRelationships interface. The lookup uses the association's full name
                // and the role "Campaign"; both strings must match the model or the call throws.
                // Value is null when no related Campaign is attached or loaded by the time it is
                // read.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Campaign>("SugarModel.FK_Accounts_campaign_id_Campaigns_id_campaign_accounts", "Campaign").Value;
            }
            // Assigning a Campaign relates it to this account in the relationship manager,
            // replacing any earlier one because this end holds a single object; assigning null
            // removes the relationship.
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Campaign>("SugarModel.FK_Accounts_campaign_id_Campaigns_id_campaign_accounts", "Campaign").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        public global::System.Data.Objects.DataClasses.EntityReference<Campaign> CampaignReference
        {
            // Browsable(false) keeps this out of property grids and designers. It returns the
            // EntityReference itself, whose Load, IsLoaded and EntityKey members let callers fetch
            // or inspect the related Campaign without reading Value.
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Campaign>("SugarModel.FK_Accounts_campaign_id_Campaigns_id_campaign_accounts", "Campaign");
            }
            set
            {
                // A non-null reference goes to InitializeRelatedReference, which installs a
                // reference object built elsewhere, such as one rebuilt by DataContractSerializer
                // through the DataMember attribute. Null leaves no reference object to install, so
                // the other branch clears the related Campaign instead.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Campaign>("SugarModel.FK_Accounts_campaign_id_Campaigns_id_campaign_accounts", "Campaign", value);
                }
                else
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Campaign>("SugarModel.FK_Accounts_campaign_id_Campaigns_id_campaign_accounts", "Campaign").Value = null;
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("SugarModel", "FK_Accounts_parent_id_Accounts_id_member_accounts", "Accounts_ParentId")]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnore]
        public global::System.Data.Objects.DataClasses.EntityCollection<Account> Accounts_ParentId
        {
            // Collection end of the self-referencing association, under the role
            // "Accounts_ParentId". It shares the association name used by Account_ParentId, whose
            // role is the other end, so the collection lists the accounts whose Account_ParentId
            // is this account.
            get
            {
                // The relationship manager creates the EntityCollection on first access and
                // returns that instance afterward. It holds only the accounts added to it or
                // loaded into it, and its Load method fetches the rest.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Account>("SugarModel.FK_Accounts_parent_id_Accounts_id_member_accounts", "Accounts_ParentId");
            }
            set
            {
                // A null assignment is ignored and the current collection stays in place, so
                // removing accounts goes through the collection's Remove or Clear; a non-null
                // collection is installed through InitializeRelatedCollection.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Account>("SugarModel.FK_Accounts_parent_id_Accounts_id_member_accounts", "Accounts_ParentId", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.SoapIgnore]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("SugarModel", "FK_Accounts_parent_id_Accounts_id_member_accounts", "Account_ParentId")]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public Account Account_ParentId
        {
            // Single-valued end of the same association. Example: after
            // A.Accounts_ParentId.Add(B), B.Account_ParentId returns A; setting B.Account_ParentId
            // to C then moves B out of A's collection into C's, since both properties read one
            // relationship.
            get
            {
                // Reads Value of the reference for the role "Account_ParentId"; null when no
                // related account is attached or loaded by the time it is read.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Account>("SugarModel.FK_Accounts_parent_id_Accounts_id_member_accounts", "Account_ParentId").Value;
            }
            // Assigning another account replaces the current one on this single-valued end;
            // assigning null removes the relationship and drops this account from the other
            // account's Accounts_ParentId collection.
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Account>("SugarModel.FK_Accounts_parent_id_Accounts_id_member_accounts", "Account_ParentId").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        public global::System.Data.Objects.DataClasses.EntityReference<Account> Account_ParentIdReference
        {
            // Hidden from designers like CampaignReference; exposes the EntityReference for the
            // Account_ParentId role so callers can call Load or check IsLoaded before reading
            // Account_ParentId.
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Account>("SugarModel.FK_Accounts_parent_id_Accounts_id_member_accounts", "Account_ParentId");
            }
            set
            {
                // Takes the same two branches as CampaignReference: a non-null reference is
                // installed as given, and null clears the related account because there is no
                // reference object to install.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Account>("SugarModel.FK_Accounts_parent_id_Accounts_id_member_accounts", "Account_ParentId", value);
                }
                else
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Account>("SugarModel.FK_Accounts_parent_id_Accounts_id_member_accounts", "Account_ParentId").Value = null;
                }
            }
        }

        #endregion
    }

    #endregion
}
