/*
 * Campaign is an Entity Framework entity object bound to the conceptual type SugarModel.Campaign,
 * with one Guid key, many scalar columns and a navigation collection of Account entities. Every
 * scalar setter takes the same path: it returns early when the value is equal, calls
 * ReportPropertyChanging, stores the value through StructuralObject.SetValidValue, then calls
 * ReportPropertyChanged. This lets the change tracker and any PropertyChanged listeners see each
 * real change once. Accounts has no backing field and is resolved through the RelationshipManager
 * by relationship and role name. Data-contract serialization with IsReference keeps shared
 * references and cycles between campaigns and accounts intact.
 */
using System.Data.Objects.DataClasses;

namespace SugarModel
{
    #region Entities

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Data.Objects.DataClasses.EdmEntityType(NamespaceName="SugarModel", Name="Campaign")]
    [global::System.Serializable()]
    public class Campaign : global::System.Data.Objects.DataClasses.EntityObject
    {
        /// <summary>
        /// Create a new Campaign object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        public static Campaign CreateCampaign(global::System.Guid id)
        {
            // Only the key is assigned here. Every other scalar keeps its field initializer, so
            // TrackerCount and Impressions start at 0 and the remaining nullable and string
            // properties start as null.
            Campaign campaign = new Campaign();
            campaign.Id = id;
            return campaign;
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarProperty()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Boolean> MyFavorite
        {
            // Getters read the backing field directly and raise no tracking call, so reading any
            // property never marks the entity modified.
            get
            {
                return _MyFavorite;
            }
            set
            {
                // The lifted != on bool? treats null and null as equal, so that assignment raises
                // nothing. Stored null and assigned false count as different, so that assignment
                // goes on to report a change.
                if (_MyFavorite != value)
                {
                    // The changing report must come before the field is written, because the
                    // change tracker captures the current value as the original value at this
                    // point. If the store came first, the new value would be recorded as the
                    // original.
                    this.ReportPropertyChanging("MyFavorite");
                    // For a nullable value type, SetValidValue hands the value back as is, null
                    // included, so the field receives exactly what was assigned.
                    _MyFavorite = StructuralObject.SetValidValue(value);
                    // After the field holds the new value, this call marks the property modified
                    // on the entity's entry and raises PropertyChanged for "MyFavorite".
                    this.ReportPropertyChanged("MyFavorite");
                }
            }
        }
        private global::System.Nullable<global::System.Boolean> _MyFavorite;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarProperty()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Boolean> Following
        {
            get
            {
                return _Following;
            }
            set
            {
                // Same three-step path as MyFavorite. The property name string passed to both
                // reports must match the property's own name, or the tracker flags the wrong
                // member.
                if (_Following != value)
                {
                    this.ReportPropertyChanging("Following");
                    _Following = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Following");
                }
            }
        }
        private global::System.Nullable<global::System.Boolean> _Following;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Guid Id
        {
            // Id carries EntityKeyProperty=true and IsNullable=false, so it is the value the
            // context uses to identify this campaign.
            get
            {
                return _Id;
            }
            set
            {
                // Assigning the Guid already held raises no events. This matters for a key,
                // because even a changing report on a key member is checked by the tracker.
                if (_Id != value)
                {
                    // For an entity the context already tracks with a key, the Entity Framework
                    // rejects a change to a key member at this call, so Id should be set before
                    // the entity is attached.
                    this.ReportPropertyChanging("Id");
                    // Guid is a non-nullable value type, so SetValidValue returns the value
                    // unchanged and needs no null flag.
                    _Id = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Id");
                }
            }
        }
        private global::System.Guid _Id;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarProperty()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Name
        {
            get
            {
                return _Name;
            }
            set
            {
                // String != compares content ordinally. Changing "Abc" to "abc" counts as a
                // change, while assigning an equal string held in a different instance raises
                // nothing.
                if (_Name != value)
                {
                    this.ReportPropertyChanging("Name");
                    // The second argument true tells SetValidValue that null is allowed, so
                    // assigning null is stored. With false, a null value would be refused instead
                    // of stored.
                    _Name = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("Name");
                }
            }
        }
        private global::System.String _Name;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarProperty()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> DateEntered
        {
            get
            {
                return _DateEntered;
            }
            set
            {
                // DateTime? equality compares ticks only and ignores Kind. Assigning the same
                // ticks with Kind Utc over a Local value is skipped, and the old Kind stays in the
                // field.
                if (_DateEntered != value)
                {
                    this.ReportPropertyChanging("DateEntered");
                    _DateEntered = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("DateEntered");
                }
            }
        }
        private global::System.Nullable<global::System.DateTime> _DateEntered;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarProperty()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> DateModified
        {
            get
            {
                return _DateModified;
            }
            set
            {
                // Nothing in this class stamps DateModified. Changing other properties leaves it
                // untouched until a caller assigns it.
                if (_DateModified != value)
                {
                    this.ReportPropertyChanging("DateModified");
                    _DateModified = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("DateModified");
                }
            }
        }
        private global::System.Nullable<global::System.DateTime> _DateModified;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarProperty()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String ModifiedUserId
        {
            get
            {
                return _ModifiedUserId;
            }
            set
            {
                // This string is tracked on its own, with no link to ModifiedByName, so changing
                // one does not update or check the other.
                if (_ModifiedUserId != value)
                {
                    this.ReportPropertyChanging("ModifiedUserId");
                    _ModifiedUserId = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("ModifiedUserId");
                }
            }
        }
        private global::System.String _ModifiedUserId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarProperty()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String ModifiedByName
        {
            get
            {
                return _ModifiedByName;
            }
            set
            {
                // Like ModifiedUserId, the string is taken as given. Empty and null are both
                // stored, and null is allowed by the true flag.
                if (_ModifiedByName != value)
                {
                    this.ReportPropertyChanging("ModifiedByName");
                    _ModifiedByName = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("ModifiedByName");
                }
            }
        }
        private global::System.String _ModifiedByName;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarProperty()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String CreatedBy
        {
            get
            {
                return _CreatedBy;
            }
            set
            {
                // The comparison and null flag follow the same rules as the other string
                // properties. No code here ties CreatedBy to CreatedByName or to DateEntered.
                if (_CreatedBy != value)
                {
                    this.ReportPropertyChanging("CreatedBy");
                    _CreatedBy = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("CreatedBy");
                }
            }
        }
        private global::System.String _CreatedBy;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarProperty()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String CreatedByName
        {
            get
            {
                return _CreatedByName;
            }
            set
            {
                // CreatedByName gets no special handling beyond the shared string path, and null
                // is accepted.
                if (_CreatedByName != value)
                {
                    this.ReportPropertyChanging("CreatedByName");
                    _CreatedByName = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("CreatedByName");
                }
            }
        }
        private global::System.String _CreatedByName;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarProperty()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Guid> DocOwner
        {
            get
            {
                return _DocOwner;
            }
            set
            {
                // DocOwner is a nullable Guid, unlike the non-nullable Id. Null to a Guid counts
                // as a change, and null to null does not.
                if (_DocOwner != value)
                {
                    this.ReportPropertyChanging("DocOwner");
                    _DocOwner = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("DocOwner");
                }
            }
        }
        private global::System.Nullable<global::System.Guid> _DocOwner;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarProperty()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Guid> UserFavorites
        {
            get
            {
                return _UserFavorites;
            }
            set
            {
                // UserFavorites is a nullable Guid stored and tracked separately from the bool
                // MyFavorite. Setting one never changes the other.
                if (_UserFavorites != value)
                {
                    this.ReportPropertyChanging("UserFavorites");
                    _UserFavorites = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("UserFavorites");
                }
            }
        }
        private global::System.Nullable<global::System.Guid> _UserFavorites;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarProperty()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Description
        {
            get
            {
                return _Description;
            }
            set
            {
                // Long text goes through the same equality check, so assigning identical content
                // twice causes only one modification report.
                if (_Description != value)
                {
                    this.ReportPropertyChanging("Description");
                    _Description = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("Description");
                }
            }
        }
        private global::System.String _Description;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarProperty()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Boolean> Deleted
        {
            get
            {
                return _Deleted;
            }
            set
            {
                // Setting Deleted only records a scalar change. It does not remove the entity from
                // the context or touch the Accounts relationship.
                if (_Deleted != value)
                {
                    this.ReportPropertyChanging("Deleted");
                    _Deleted = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Deleted");
                }
            }
        }
        private global::System.Nullable<global::System.Boolean> _Deleted;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarProperty()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String AssignedUserId
        {
            get
            {
                return _AssignedUserId;
            }
            set
            {
                // The string is compared and stored like the other strings. No code here checks it
                // against AssignedUserName.
                if (_AssignedUserId != value)
                {
                    this.ReportPropertyChanging("AssignedUserId");
                    _AssignedUserId = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("AssignedUserId");
                }
            }
        }
        private global::System.String _AssignedUserId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarProperty()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String AssignedUserName
        {
            get
            {
                return _AssignedUserName;
            }
            set
            {
                // Null is accepted, and a value equal to the stored one raises no events.
                if (_AssignedUserName != value)
                {
                    this.ReportPropertyChanging("AssignedUserName");
                    _AssignedUserName = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("AssignedUserName");
                }
            }
        }
        private global::System.String _AssignedUserName;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarProperty()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String TeamId
        {
            get
            {
                return _TeamId;
            }
            set
            {
                // Team identifiers are plain strings here, not Guids like Id, so no format is
                // enforced on assignment.
                if (_TeamId != value)
                {
                    this.ReportPropertyChanging("TeamId");
                    _TeamId = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("TeamId");
                }
            }
        }
        private global::System.String _TeamId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarProperty()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String TeamSetId
        {
            get
            {
                return _TeamSetId;
            }
            set
            {
                // TeamSetId is stored independently of TeamId. Assigning one never adjusts the
                // other.
                if (_TeamSetId != value)
                {
                    this.ReportPropertyChanging("TeamSetId");
                    _TeamSetId = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("TeamSetId");
                }
            }
        }
        private global::System.String _TeamSetId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarProperty()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String TeamName
        {
            get
            {
                return _TeamName;
            }
            set
            {
                // TeamName follows the shared string path with null allowed.
                if (_TeamName != value)
                {
                    this.ReportPropertyChanging("TeamName");
                    _TeamName = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("TeamName");
                }
            }
        }
        private global::System.String _TeamName;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarProperty()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Int32> TrackerKey
        {
            get
            {
                return _TrackerKey;
            }
            set
            {
                // The nullable int is stored without range checks, so negative numbers and null
                // both pass through SetValidValue unchanged.
                if (_TrackerKey != value)
                {
                    this.ReportPropertyChanging("TrackerKey");
                    _TrackerKey = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("TrackerKey");
                }
            }
        }
        private global::System.Nullable<global::System.Int32> _TrackerKey;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarProperty()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Int32> TrackerCount
        {
            get
            {
                return _TrackerCount;
            }
            set
            {
                // Because the field starts at 0 rather than null, assigning null to a new Campaign
                // counts as a change (0 != null) and raises both reports. Assigning 0 raises
                // nothing.
                if (_TrackerCount != value)
                {
                    this.ReportPropertyChanging("TrackerCount");
                    _TrackerCount = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("TrackerCount");
                }
            }
        }
        /// <summary>
        /// This initializer makes a freshly constructed campaign report 0 instead of null until a
        /// value is assigned.
        /// </summary>
        private global::System.Nullable<global::System.Int32> _TrackerCount = 0;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarProperty()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String ReferUrl
        {
            get
            {
                return _ReferUrl;
            }
            set
            {
                // The string is stored as given, with no format validation. Only equality and the
                // null flag apply.
                if (_ReferUrl != value)
                {
                    this.ReportPropertyChanging("ReferUrl");
                    _ReferUrl = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("ReferUrl");
                }
            }
        }
        private global::System.String _ReferUrl;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarProperty()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String TrackerText
        {
            get
            {
                return _TrackerText;
            }
            set
            {
                // The text is compared ordinally and null is allowed, so both null and empty are
                // kept as distinct stored values.
                if (_TrackerText != value)
                {
                    this.ReportPropertyChanging("TrackerText");
                    _TrackerText = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("TrackerText");
                }
            }
        }
        private global::System.String _TrackerText;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarProperty()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> StartDate
        {
            get
            {
                return _StartDate;
            }
            set
            {
                // StartDate is checked only against its own stored value. No code here compares it
                // with EndDate.
                if (_StartDate != value)
                {
                    this.ReportPropertyChanging("StartDate");
                    _StartDate = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("StartDate");
                }
            }
        }
        private global::System.Nullable<global::System.DateTime> _StartDate;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarProperty()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> EndDate
        {
            get
            {
                return _EndDate;
            }
            set
            {
                // An EndDate earlier than StartDate is stored without complaint, because each
                // setter sees only its own field.
                if (_EndDate != value)
                {
                    this.ReportPropertyChanging("EndDate");
                    _EndDate = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("EndDate");
                }
            }
        }
        private global::System.Nullable<global::System.DateTime> _EndDate;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarProperty()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Status
        {
            get
            {
                return _Status;
            }
            set
            {
                // Status accepts any string, and the comparison is case-sensitive, so "Active" to
                // "active" is reported as a change.
                if (_Status != value)
                {
                    this.ReportPropertyChanging("Status");
                    _Status = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("Status");
                }
            }
        }
        private global::System.String _Status;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarProperty()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Int32> Impressions
        {
            get
            {
                return _Impressions;
            }
            set
            {
                // As with TrackerCount, the stored value starts at 0. Assigning 0 to a new
                // campaign raises no events, while assigning null does.
                if (_Impressions != value)
                {
                    this.ReportPropertyChanging("Impressions");
                    _Impressions = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Impressions");
                }
            }
        }
        /// <summary>
        /// This initializer gives Impressions a starting value of 0 rather than null on a newly
        /// constructed instance.
        /// </summary>
        private global::System.Nullable<global::System.Int32> _Impressions = 0;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarProperty()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String CurrencyId
        {
            get
            {
                return _CurrencyId;
            }
            set
            {
                // CurrencyId is a free string with null allowed, and no check ties it to the
                // decimal amounts below.
                if (_CurrencyId != value)
                {
                    this.ReportPropertyChanging("CurrencyId");
                    _CurrencyId = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("CurrencyId");
                }
            }
        }
        private global::System.String _CurrencyId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarProperty()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Decimal> BaseRate
        {
            get
            {
                return _BaseRate;
            }
            set
            {
                // Decimal equality ignores scale. If 1.0 is stored and 1.00 is assigned, the
                // values compare equal, nothing is reported, and the field keeps scale 1.
                if (_BaseRate != value)
                {
                    this.ReportPropertyChanging("BaseRate");
                    _BaseRate = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("BaseRate");
                }
            }
        }
        private global::System.Nullable<global::System.Decimal> _BaseRate;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarProperty()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Decimal> Budget
        {
            get
            {
                return _Budget;
            }
            set
            {
                // Budget is a nullable decimal with no sign or range check, so negative amounts
                // are stored as given.
                if (_Budget != value)
                {
                    this.ReportPropertyChanging("Budget");
                    _Budget = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Budget");
                }
            }
        }
        private global::System.Nullable<global::System.Decimal> _Budget;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarProperty()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Decimal> ExpectedCost
        {
            get
            {
                return _ExpectedCost;
            }
            set
            {
                // ExpectedCost is independent of Budget and ActualCost. No relation between the
                // amounts is enforced.
                if (_ExpectedCost != value)
                {
                    this.ReportPropertyChanging("ExpectedCost");
                    _ExpectedCost = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("ExpectedCost");
                }
            }
        }
        private global::System.Nullable<global::System.Decimal> _ExpectedCost;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarProperty()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Decimal> ActualCost
        {
            get
            {
                return _ActualCost;
            }
            set
            {
                // ActualCost follows the same decimal path. Null and zero are different values
                // here, so changing between them raises reports.
                if (_ActualCost != value)
                {
                    this.ReportPropertyChanging("ActualCost");
                    _ActualCost = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("ActualCost");
                }
            }
        }
        private global::System.Nullable<global::System.Decimal> _ActualCost;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarProperty()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Decimal> ExpectedRevenue
        {
            get
            {
                return _ExpectedRevenue;
            }
            set
            {
                // ExpectedRevenue is stored without being compared to any of the cost fields.
                if (_ExpectedRevenue != value)
                {
                    this.ReportPropertyChanging("ExpectedRevenue");
                    _ExpectedRevenue = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("ExpectedRevenue");
                }
            }
        }
        private global::System.Nullable<global::System.Decimal> _ExpectedRevenue;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarProperty()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String CampaignType
        {
            get
            {
                return _CampaignType;
            }
            set
            {
                // CampaignType is a plain string, not an enum, so any text, null included, is
                // accepted.
                if (_CampaignType != value)
                {
                    this.ReportPropertyChanging("CampaignType");
                    _CampaignType = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("CampaignType");
                }
            }
        }
        private global::System.String _CampaignType;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarProperty()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Objective
        {
            get
            {
                return _Objective;
            }
            set
            {
                // Objective follows the shared string path with ordinal comparison and null
                // allowed.
                if (_Objective != value)
                {
                    this.ReportPropertyChanging("Objective");
                    _Objective = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("Objective");
                }
            }
        }
        private global::System.String _Objective;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarProperty()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Content
        {
            get
            {
                return _Content;
            }
            set
            {
                // Content, like the other strings, is compared in full on every assignment, so
                // very long values cost a full comparison before the store.
                if (_Content != value)
                {
                    this.ReportPropertyChanging("Content");
                    _Content = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("Content");
                }
            }
        }
        private global::System.String _Content;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarProperty()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Frequency
        {
            get
            {
                return _Frequency;
            }
            set
            {
                // Frequency is the last scalar and follows the same path. A value equal to the
                // stored one leaves the entity unmodified.
                if (_Frequency != value)
                {
                    this.ReportPropertyChanging("Frequency");
                    _Frequency = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("Frequency");
                }
            }
        }
        private global::System.String _Frequency;

        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationProperty("SugarModel", "FK_Accounts_campaign_id_Campaigns_id_campaign_accounts", "Accounts")]
        public global::System.Data.Objects.DataClasses.EntityCollection<Account> Accounts
        {
            // No field backs this collection. Each read asks the RelationshipManager for the
            // collection at the "Accounts" end of the namespace-qualified relationship, which
            // returns the same tracked collection for this entity.
            get
            {
                // The relationship name must carry the "SugarModel." prefix and match the name in
                // the attribute above, and the role must be the target end "Accounts". A mismatch
                // fails when the collection is looked up.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Account>("SugarModel.FK_Accounts_campaign_id_Campaigns_id_campaign_accounts", "Accounts");
            }
            // Because the property is a DataMember, data-contract deserialization can assign a
            // collection here, which InitializeRelatedCollection then attaches to this entity.
            set
            {
                // Assigning null is ignored rather than clearing the relationship, so existing
                // related Accounts stay in place.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Account>("SugarModel.FK_Accounts_campaign_id_Campaigns_id_campaign_accounts", "Accounts", value);
                }
            }
        }

        #endregion
    }

    #endregion

}
