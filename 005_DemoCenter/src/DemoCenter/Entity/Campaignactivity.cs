namespace DemoCenter.Entity
{
    #region Entities
    
    /// <summary>
    /// <para xml:space="preserve">Represents a task with a defined cost and time that is performed outside CRM.</para>
    /// <para xml:space="preserve">Maps to the vDCrmOffline_CampaignActivity view in Microsoft Dynamics CRM.</para>
    /// <para xml:space="preserve">entitylogicalname = campaignactivity, iconmediumname = admin_campaignactivity_33_30.gif, introducedversion = 5.0.0.0</para>
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="DemoCenter.Entity", Name="Campaignactivity")]
    public partial class Campaignactivity : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new Campaignactivity object.
        /// </summary>
        /// <param name="prioritycode">Initial value of the Prioritycode property.</param>
        /// <param name="typecode">Initial value of the Typecode property.</param>
        /// <param name="regardingobjectid">Initial value of the Regardingobjectid property.</param>
        /// <param name="activityid">Initial value of the Activityid property.</param>
        /// <param name="subject">Initial value of the Subject property.</param>
        /// <param name="ownerid">Initial value of the Ownerid property.</param>
        /// <param name="owneridtype">Initial value of the Owneridtype property.</param>
        /// <param name="statecode">Initial value of the Statecode property.</param>
        public static Campaignactivity CreateCampaignactivity(global::System.String prioritycode, global::System.String typecode, global::System.Guid regardingobjectid, global::System.Guid activityid, global::System.String subject, global::System.Guid ownerid, global::System.String owneridtype, global::System.String statecode)
        {
            // The factory assigns only the members the model marks as non-nullable. Every other
            // property keeps its field initializer: the five Boolean flags start at their fixed
            // values, and the rest start null.
            Campaignactivity campaignactivity = new Campaignactivity();
            // Each assignment goes through the public setter, so the setter's guard applies. On a
            // fresh object every string field is null, so a null argument equals the stored null
            // and skips SetValidValue. The field stays null and no exception is raised. Likewise,
            // Guid.Empty for a Guid argument matches the initial field value, and no change is
            // reported.
            campaignactivity.Prioritycode = prioritycode;
            campaignactivity.Typecode = typecode;
            campaignactivity.Regardingobjectid = regardingobjectid;
            // Activityid is the entity key. It is assigned here while the object is not attached
            // to any context.
            campaignactivity.Activityid = activityid;
            campaignactivity.Subject = subject;
            campaignactivity.Ownerid = ownerid;
            campaignactivity.Owneridtype = owneridtype;
            campaignactivity.Statecode = statecode;
            // The returned object is not attached to any context. It is saved only after the
            // caller adds it to one.
            return campaignactivity;
        }
        #endregion
        #region Simple Properties
    
        /// <summary>
        /// <para xml:space="preserve">Unique identifier of the priority for the activity.</para>
        /// <para xml:space="preserve">Maps to the prioritycode attribute of the vDCrmOffline_CampaignActivity view in Microsoft Dynamics CRM.</para>
        /// <para xml:space="preserve">Type = Picklist, IsValidForRead = True, IsValidForCreate = True, IsValidForUpdate = True, IsValidForAdvancedFind = True, MaxLength = , Format = ,</para>
        /// <para xml:space="preserve">RequiredLevel = SystemRequired,  MinValue = , MaxValue = , DefaultValue = </para>
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Prioritycode
        {
            get
            {
                return _Prioritycode;
            }
            set
            {
                // C# string inequality is ordinal and case-sensitive. Changing "a" to "A" counts
                // as a change, and so does null to an empty string. When the value is equal, none
                // of the notifications run, and the property is not marked as modified.
                if (_Prioritycode != value)
                {
                    // The partial hook receives the new value while the field still holds the old
                    // one. An implementation can refuse the change only by throwing. That happens
                    // before ReportPropertyChanging, so neither the field nor the tracker is
                    // touched.
                    OnPrioritycodeChanging(value);
                    // ReportPropertyChanging has to run before the field is assigned, because that
                    // is when the change tracker records the original value. If it ran after the
                    // assignment, the new value would be recorded as the original and the update
                    // would look like no change.
                    ReportPropertyChanging("Prioritycode");
                    // Passing false makes SetValidValue reject null with an exception, so once
                    // Prioritycode holds text it cannot be cleared to null. The field keeps its
                    // old text when that happens.
                    _Prioritycode = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                    // ReportPropertyChanged marks the property as modified and raises
                    // PropertyChanged. The string passed here and to ReportPropertyChanging must
                    // be the same, and it must match the EDM property name exactly, or the tracker
                    // throws or tracks the wrong member.
                    ReportPropertyChanged("Prioritycode");
                    // The Changed hook runs last, so an implementation reads the stored value and
                    // sees tracking already updated.
                    OnPrioritycodeChanged();
                }
            }
        }
        /// <summary>
        /// The field starts null even though the model marks this property non-nullable. An object
        /// built with new rather than the factory reads null here until a value is assigned.
        /// </summary>
        private global::System.String _Prioritycode;
        /// <summary>
        /// If no implementing declaration of these partial methods exists, the compiler removes
        /// both calls from the setter, and they cost nothing.
        /// </summary>
        partial void OnPrioritycodeChanging(global::System.String value);
        partial void OnPrioritycodeChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Boolean> Ignoreinactivelistmembers
        {
            get
            {
                return _Ignoreinactivelistmembers;
            }
            set
            {
                global::System.Nullable<global::System.Boolean> _ignoreinactivelistmembers = this.Ignoreinactivelistmembers;
                global::System.Nullable<global::System.Boolean> value_nullable = value;
                // GetValueOrDefault on its own cannot tell null from false, so HasValue is
                // compared as well. Example: stored null, new false gives false == false on the
                // first test, but HasValue is false against true, so the change is reported.
                // Stored true and new true fails both tests, and nothing fires.
                if (_ignoreinactivelistmembers.GetValueOrDefault() != value_nullable.GetValueOrDefault() || (_ignoreinactivelistmembers.HasValue != value_nullable.HasValue))
                {
                    OnIgnoreinactivelistmembersChanging(value);
                    ReportPropertyChanging("Ignoreinactivelistmembers");
                    // For a Nullable value type, SetValidValue returns the value as given, so null
                    // is stored. The model marks this property nullable.
                    _Ignoreinactivelistmembers = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Ignoreinactivelistmembers");
                    OnIgnoreinactivelistmembersChanged();
                }
            }
        }
        /// <summary>
        /// The field starts true, so a new object already reads true without any change being
        /// reported. Setting it to true is then a no-op. Setting it to null counts as a change
        /// because HasValue differs.
        /// </summary>
        private global::System.Nullable<global::System.Boolean> _Ignoreinactivelistmembers = true;
        partial void OnIgnoreinactivelistmembersChanging(global::System.Nullable<global::System.Boolean> value);
        partial void OnIgnoreinactivelistmembersChanged();
    
        /// <summary>
        /// <para xml:space="preserve">Shows the date and time when the record was last updated. The date and time are displayed in the time zone selected in Microsoft Dynamics CRM options.</para>
        /// <para xml:space="preserve">Maps to the modifiedon attribute of the vDCrmOffline_CampaignActivity view in Microsoft Dynamics CRM.</para>
        /// <para xml:space="preserve">Type = DateTime, IsValidForRead = True, IsValidForCreate = False, IsValidForUpdate = False, IsValidForAdvancedFind = True, MaxLength = , Format = DateAndTime,</para>
        /// <para xml:space="preserve">RequiredLevel = None,  MinValue = , MaxValue = , DefaultValue = </para>
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> Modifiedon
        {
            get
            {
                return _Modifiedon;
            }
            set
            {
                global::System.Nullable<global::System.DateTime> _modifiedon = this.Modifiedon;
                global::System.Nullable<global::System.DateTime> value_nullable = value;
                // Date properties use the other guard shape: first whether exactly one side is
                // null, then the values, compared only when both exist. DateTime equality compares
                // ticks and ignores Kind. A UTC value and a Local value with the same ticks
                // therefore count as equal, and no change is reported.
                if (_modifiedon.HasValue != value_nullable.HasValue || (_modifiedon.HasValue && value_nullable.HasValue && _modifiedon.GetValueOrDefault() != value_nullable.GetValueOrDefault()))
                {
                    OnModifiedonChanging(value);
                    ReportPropertyChanging("Modifiedon");
                    _Modifiedon = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Modifiedon");
                    OnModifiedonChanged();
                }
            }
        }
        /// <summary>
        /// The field starts null. The setter accepts any value, and whether a value written here is
        /// kept is settled outside this class.
        /// </summary>
        private global::System.Nullable<global::System.DateTime> _Modifiedon;
        partial void OnModifiedonChanging(global::System.Nullable<global::System.DateTime> value);
        partial void OnModifiedonChanged();
    
        /// <summary>
        /// <para xml:space="preserve">Shows the total of the Actual Cost field of the campaign activities and the Total Cost Allocated field of the expenses from the additional cost lists in the campaign.</para>
        /// <para xml:space="preserve">Maps to the actualcost attribute of the vDCrmOffline_CampaignActivity view in Microsoft Dynamics CRM.</para>
        /// <para xml:space="preserve">Type = Money, IsValidForRead = True, IsValidForCreate = True, IsValidForUpdate = True, IsValidForAdvancedFind = True, MaxLength = 23, Format = Currency,</para>
        /// <para xml:space="preserve">RequiredLevel = None,  MinValue = -922337203685477, MaxValue = 922337203685477, DefaultValue = 0.00</para>
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        public global::System.Nullable<global::System.Decimal> Actualcost
        {
            get
            {
                return _Actualcost;
            }
            set
            {
                global::System.Nullable<global::System.Decimal> _actualcost = this.Actualcost;
                global::System.Nullable<global::System.Decimal> value_nullable = value;
                // Decimal equality ignores scale. A stored 0.0 and a new 0.00 compare equal, so
                // the setter skips and the stored value keeps its scale of one digit. A stored
                // null against a new 0 is still caught by the HasValue test.
                if (_actualcost.GetValueOrDefault() != value_nullable.GetValueOrDefault() || (_actualcost.HasValue != value_nullable.HasValue))
                {
                    OnActualcostChanging(value);
                    ReportPropertyChanging("Actualcost");
                    _Actualcost = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Actualcost");
                    OnActualcostChanged();
                }
            }
        }
        /// <summary>
        /// The field starts null. The 0.00 default in the summary is not applied when the object is
        /// built, so a new activity reads null rather than zero until a value is set.
        /// </summary>
        private global::System.Nullable<global::System.Decimal> _Actualcost;
        partial void OnActualcostChanging(global::System.Nullable<global::System.Decimal> value);
        partial void OnActualcostChanged();
    
        /// <summary>
        /// <para xml:space="preserve">Shows the actual end time for the campaign activity in the local time zone. This field can be edited until the activity is completed.</para>
        /// <para xml:space="preserve">Maps to the actualend attribute of the vDCrmOffline_CampaignActivity view in Microsoft Dynamics CRM.</para>
        /// <para xml:space="preserve">Type = DateTime, IsValidForRead = True, IsValidForCreate = False, IsValidForUpdate = False, IsValidForAdvancedFind = False, MaxLength = , Format = DateAndTime,</para>
        /// <para xml:space="preserve">RequiredLevel = None,  MinValue = , MaxValue = , DefaultValue = </para>
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> Actualend
        {
            get
            {
                return _Actualend;
            }
            set
            {
                global::System.Nullable<global::System.DateTime> _actualend = this.Actualend;
                global::System.Nullable<global::System.DateTime> value_nullable = value;
                // Null against a date counts as a change through the HasValue test. Dates are
                // compared only when both exist, so a missing value is never compared as
                // DateTime.MinValue.
                if (_actualend.HasValue != value_nullable.HasValue || (_actualend.HasValue && value_nullable.HasValue && _actualend.GetValueOrDefault() != value_nullable.GetValueOrDefault()))
                {
                    OnActualendChanging(value);
                    ReportPropertyChanging("Actualend");
                    _Actualend = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Actualend");
                    OnActualendChanged();
                }
            }
        }
        private global::System.Nullable<global::System.DateTime> _Actualend;
        partial void OnActualendChanging(global::System.Nullable<global::System.DateTime> value);
        partial void OnActualendChanged();
    
        /// <summary>
        /// <para xml:space="preserve">Select the type of social channel associated with the campaign activity from Facebook, Twitter, or LinkedIn. This indicates the channel that will be used for the post if this activity is distributed via social marketing.</para>
        /// <para xml:space="preserve">Maps to the channeltypecode attribute of the vDCrmOffline_CampaignActivity view in Microsoft Dynamics CRM.</para>
        /// <para xml:space="preserve">Type = String, IsValidForRead = True, IsValidForCreate = True, IsValidForUpdate = True, IsValidForAdvancedFind = False, MaxLength = 40, Format = Text,</para>
        /// <para xml:space="preserve">RequiredLevel = None,  MinValue = , MaxValue = , DefaultValue = </para>
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Channeltypecode
        {
            get
            {
                return _Channeltypecode;
            }
            set
            {
                // The guard compares text only. The 40-character MaxLength in the summary is not
                // checked here, so a longer string is stored and reported as a change.
                if (_Channeltypecode != value)
                {
                    OnChanneltypecodeChanging(value);
                    ReportPropertyChanging("Channeltypecode");
                    // Passing true lets Channeltypecode be cleared to null without an exception.
                    _Channeltypecode = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Channeltypecode");
                    OnChanneltypecodeChanged();
                }
            }
        }
        private global::System.String _Channeltypecode;
        partial void OnChanneltypecodeChanging(global::System.String value);
        partial void OnChanneltypecodeChanged();
    
        /// <summary>
        /// <para xml:space="preserve">Information about whether the record is inherited from or created based on another record (such as an opportunity, lead, or case).</para>
        /// <para xml:space="preserve">Maps to the isworkflowcreated attribute of the vDCrmOffline_CampaignActivity view in Microsoft Dynamics CRM.</para>
        /// <para xml:space="preserve">Type = Boolean, IsValidForRead = True, IsValidForCreate = False, IsValidForUpdate = False, IsValidForAdvancedFind = False, MaxLength = , Format = None,</para>
        /// <para xml:space="preserve">RequiredLevel = None,  MinValue = , MaxValue = , DefaultValue = False</para>
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        public global::System.Nullable<global::System.Boolean> Isworkflowcreated
        {
            get
            {
                return _Isworkflowcreated;
            }
            set
            {
                global::System.Nullable<global::System.Boolean> _isworkflowcreated = this.Isworkflowcreated;
                global::System.Nullable<global::System.Boolean> value_nullable = value;
                // Example: stored false (from the initializer) and new null gives false == false
                // on the first test, but HasValue is true against false, so clearing to null is
                // reported.
                if (_isworkflowcreated.GetValueOrDefault() != value_nullable.GetValueOrDefault() || (_isworkflowcreated.HasValue != value_nullable.HasValue))
                {
                    OnIsworkflowcreatedChanging(value);
                    ReportPropertyChanging("Isworkflowcreated");
                    _Isworkflowcreated = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Isworkflowcreated");
                    OnIsworkflowcreatedChanged();
                }
            }
        }
        /// <summary>
        /// The field starts false. An initializer does not go through the setter, so a new object
        /// reports no change for it.
        /// </summary>
        private global::System.Nullable<global::System.Boolean> _Isworkflowcreated = false;
        partial void OnIsworkflowcreatedChanging(global::System.Nullable<global::System.Boolean> value);
        partial void OnIsworkflowcreatedChanged();
    
        /// <summary>
        /// <para xml:space="preserve">Type the name of the actual start time for the campaign activity in the local time zone. This field can be edited until the activity is completed.</para>
        /// <para xml:space="preserve">Maps to the actualstart attribute of the vDCrmOffline_CampaignActivity view in Microsoft Dynamics CRM.</para>
        /// <para xml:space="preserve">Type = DateTime, IsValidForRead = True, IsValidForCreate = False, IsValidForUpdate = False, IsValidForAdvancedFind = False, MaxLength = , Format = DateAndTime,</para>
        /// <para xml:space="preserve">RequiredLevel = None,  MinValue = , MaxValue = , DefaultValue = </para>
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> Actualstart
        {
            get
            {
                return _Actualstart;
            }
            set
            {
                global::System.Nullable<global::System.DateTime> _actualstart = this.Actualstart;
                global::System.Nullable<global::System.DateTime> value_nullable = value;
                // Same shape as the other date guards. Setting an identical instant with a
                // different Kind is not reported.
                if (_actualstart.HasValue != value_nullable.HasValue || (_actualstart.HasValue && value_nullable.HasValue && _actualstart.GetValueOrDefault() != value_nullable.GetValueOrDefault()))
                {
                    OnActualstartChanging(value);
                    ReportPropertyChanging("Actualstart");
                    _Actualstart = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Actualstart");
                    OnActualstartChanged();
                }
            }
        }
        private global::System.Nullable<global::System.DateTime> _Actualstart;
        partial void OnActualstartChanging(global::System.Nullable<global::System.DateTime> value);
        partial void OnActualstartChanged();
    
        /// <summary>
        /// <para xml:space="preserve">Select the campaign activity's status. Due and Overdue cannot be edited.</para>
        /// <para xml:space="preserve">Maps to the statuscode attribute of the vDCrmOffline_CampaignActivity view in Microsoft Dynamics CRM.</para>
        /// <para xml:space="preserve">Type = Status, IsValidForRead = True, IsValidForCreate = True, IsValidForUpdate = True, IsValidForAdvancedFind = True, MaxLength = , Format = ,</para>
        /// <para xml:space="preserve">RequiredLevel = None,  MinValue = , MaxValue = , DefaultValue = </para>
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        public global::System.String Statuscode
        {
            get
            {
                return _Statuscode;
            }
            set
            {
                // The guard compares strings, not numeric codes. Any difference in case, spacing
                // or padding counts as a change, and an equal string fires nothing.
                if (_Statuscode != value)
                {
                    OnStatuscodeChanging(value);
                    ReportPropertyChanging("Statuscode");
                    // The model marks Statuscode nullable, so true lets null clear it. Statecode,
                    // which is not nullable, rejects null.
                    _Statuscode = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Statuscode");
                    OnStatuscodeChanged();
                }
            }
        }
        private global::System.String _Statuscode;
        partial void OnStatuscodeChanging(global::System.String value);
        partial void OnStatuscodeChanged();
    
        /// <summary>
        /// <para xml:space="preserve">Shows the unique identifier of the business unit that owns the record.</para>
        /// <para xml:space="preserve">Maps to the owningbusinessunit attribute of the vDCrmOffline_CampaignActivity view in Microsoft Dynamics CRM.</para>
        /// <para xml:space="preserve">Type = Lookup, IsValidForRead = True, IsValidForCreate = False, IsValidForUpdate = False, IsValidForAdvancedFind = False, MaxLength = , Format = ,</para>
        /// <para xml:space="preserve">RequiredLevel = None,  MinValue = , MaxValue = , DefaultValue = , Targets = businessunit</para>
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Guid> Owningbusinessunit
        {
            get
            {
                return _Owningbusinessunit;
            }
            set
            {
                global::System.Nullable<global::System.Guid> _owningbusinessunit = this.Owningbusinessunit;
                global::System.Nullable<global::System.Guid> value_nullable = value;
                // Guids compare by value. Null and Guid.Empty are different here because HasValue
                // differs, so moving between them is reported.
                if (_owningbusinessunit.HasValue != value_nullable.HasValue || (_owningbusinessunit.HasValue && value_nullable.HasValue && _owningbusinessunit.GetValueOrDefault() != value_nullable.GetValueOrDefault()))
                {
                    OnOwningbusinessunitChanging(value);
                    ReportPropertyChanging("Owningbusinessunit");
                    _Owningbusinessunit = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Owningbusinessunit");
                    OnOwningbusinessunitChanged();
                }
            }
        }
        private global::System.Nullable<global::System.Guid> _Owningbusinessunit;
        partial void OnOwningbusinessunitChanging(global::System.Nullable<global::System.Guid> value);
        partial void OnOwningbusinessunitChanged();
    
        /// <summary>
        /// <para xml:space="preserve">Type the total of the Estimated Cost fields of all the campaign activities in the campaign. This is for informational purposes only and does not affect any other calculation for the campaign.</para>
        /// <para xml:space="preserve">Maps to the budgetedcost attribute of the vDCrmOffline_CampaignActivity view in Microsoft Dynamics CRM.</para>
        /// <para xml:space="preserve">Type = Money, IsValidForRead = True, IsValidForCreate = True, IsValidForUpdate = True, IsValidForAdvancedFind = True, MaxLength = 23, Format = Currency,</para>
        /// <para xml:space="preserve">RequiredLevel = None,  MinValue = -922337203685477, MaxValue = 922337203685477, DefaultValue = 0.00</para>
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        public global::System.Nullable<global::System.Decimal> Budgetedcost
        {
            get
            {
                return _Budgetedcost;
            }
            set
            {
                global::System.Nullable<global::System.Decimal> _budgetedcost = this.Budgetedcost;
                global::System.Nullable<global::System.Decimal> value_nullable = value;
                // Example: stored 1500.00 and new 1500.0 are equal under decimal ==, and nothing
                // fires. Stored 1500.00 and new null differ in HasValue, so the change is
                // reported.
                if (_budgetedcost.GetValueOrDefault() != value_nullable.GetValueOrDefault() || (_budgetedcost.HasValue != value_nullable.HasValue))
                {
                    OnBudgetedcostChanging(value);
                    ReportPropertyChanging("Budgetedcost");
                    _Budgetedcost = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Budgetedcost");
                    OnBudgetedcostChanged();
                }
            }
        }
        private global::System.Nullable<global::System.Decimal> _Budgetedcost;
        partial void OnBudgetedcostChanging(global::System.Nullable<global::System.Decimal> value);
        partial void OnBudgetedcostChanged();
    
        /// <summary>
        /// <para xml:space="preserve">Shows the activity type.</para>
        /// <para xml:space="preserve">Maps to the typecode attribute of the vDCrmOffline_CampaignActivity view in Microsoft Dynamics CRM.</para>
        /// <para xml:space="preserve">Type = String, IsValidForRead = True, IsValidForCreate = True, IsValidForUpdate = True, IsValidForAdvancedFind = True, MaxLength = 64, Format = Text,</para>
        /// <para xml:space="preserve">RequiredLevel = None,  MinValue = , MaxValue = , DefaultValue = ema</para>
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Typecode
        {
            get
            {
                return _Typecode;
            }
            set
            {
                // This guard works like Prioritycode's. On a fresh object, null passes silently
                // because the field is still null. Null over existing text reaches SetValidValue
                // below and throws.
                if (_Typecode != value)
                {
                    OnTypecodeChanging(value);
                    ReportPropertyChanging("Typecode");
                    _Typecode = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Typecode");
                    OnTypecodeChanged();
                }
            }
        }
        /// <summary>
        /// The field starts null. The DefaultValue listed in the summary is not applied by an
        /// initializer.
        /// </summary>
        private global::System.String _Typecode;
        partial void OnTypecodeChanging(global::System.String value);
        partial void OnTypecodeChanged();
    
        /// <summary>
        /// <para xml:space="preserve">Unique identifier of the category of the activity.</para>
        /// <para xml:space="preserve">Maps to the serviceid attribute of the vDCrmOffline_CampaignActivity view in Microsoft Dynamics CRM.</para>
        /// <para xml:space="preserve">Type = Lookup, IsValidForRead = True, IsValidForCreate = True, IsValidForUpdate = True, IsValidForAdvancedFind = False, MaxLength = , Format = ,</para>
        /// <para xml:space="preserve">RequiredLevel = None,  MinValue = , MaxValue = , DefaultValue = , Targets = service</para>
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Guid> Serviceid
        {
            get
            {
                return _Serviceid;
            }
            set
            {
                global::System.Nullable<global::System.Guid> _serviceid = this.Serviceid;
                global::System.Nullable<global::System.Guid> value_nullable = value;
                // Example: stored null and new Guid.Empty gives false against true on HasValue, so
                // a change is reported even though no real id was given.
                if (_serviceid.HasValue != value_nullable.HasValue || (_serviceid.HasValue && value_nullable.HasValue && _serviceid.GetValueOrDefault() != value_nullable.GetValueOrDefault()))
                {
                    OnServiceidChanging(value);
                    ReportPropertyChanging("Serviceid");
                    _Serviceid = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Serviceid");
                    OnServiceidChanged();
                }
            }
        }
        private global::System.Nullable<global::System.Guid> _Serviceid;
        partial void OnServiceidChanging(global::System.Nullable<global::System.Guid> value);
        partial void OnServiceidChanged();
    
        /// <summary>
        /// <para xml:space="preserve">Version Number</para>
        /// <para xml:space="preserve">Maps to the versionnumber attribute of the vDCrmOffline_CampaignActivity view in Microsoft Dynamics CRM.</para>
        /// <para xml:space="preserve">Type = BigInt, IsValidForRead = True, IsValidForCreate = False, IsValidForUpdate = False, IsValidForAdvancedFind = True, MaxLength = , Format = ,</para>
        /// <para xml:space="preserve">RequiredLevel = None,  MinValue = , MaxValue = , DefaultValue = </para>
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Int64> Versionnumber
        {
            get
            {
                return _Versionnumber;
            }
            set
            {
                global::System.Nullable<global::System.Int64> _versionnumber = this.Versionnumber;
                global::System.Nullable<global::System.Int64> value_nullable = value;
                // Null and 0 differ only in HasValue. Example: stored null and new 0 gives 0 == 0
                // on the first test, and the second test catches the change.
                if (_versionnumber.GetValueOrDefault() != value_nullable.GetValueOrDefault() || (_versionnumber.HasValue != value_nullable.HasValue))
                {
                    OnVersionnumberChanging(value);
                    ReportPropertyChanging("Versionnumber");
                    _Versionnumber = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Versionnumber");
                    OnVersionnumberChanged();
                }
            }
        }
        private global::System.Nullable<global::System.Int64> _Versionnumber;
        partial void OnVersionnumberChanging(global::System.Nullable<global::System.Int64> value);
        partial void OnVersionnumberChanged();
    
        /// <summary>
        /// <para xml:space="preserve">Shows the campaign record to which the activity belongs.</para>
        /// <para xml:space="preserve">Maps to the regardingobjectid attribute of the vDCrmOffline_CampaignActivity view in Microsoft Dynamics CRM.</para>
        /// <para xml:space="preserve">Type = Lookup, IsValidForRead = True, IsValidForCreate = True, IsValidForUpdate = True, IsValidForAdvancedFind = True, MaxLength = , Format = ,</para>
        /// <para xml:space="preserve">RequiredLevel = SystemRequired,  MinValue = , MaxValue = , DefaultValue = , Targets = campaign</para>
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Guid Regardingobjectid
        {
            get
            {
                return _Regardingobjectid;
            }
            set
            {
                // Guid is a value type, so this lookup cannot hold null. An unset one reads
                // Guid.Empty, and assigning Guid.Empty to a new object fires nothing.
                if (_Regardingobjectid != value)
                {
                    OnRegardingobjectidChanging(value);
                    ReportPropertyChanging("Regardingobjectid");
                    // For a plain Guid, SetValidValue returns the value as given. No check for
                    // Guid.Empty happens here.
                    _Regardingobjectid = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Regardingobjectid");
                    OnRegardingobjectidChanged();
                }
            }
        }
        private global::System.Guid _Regardingobjectid;
        partial void OnRegardingobjectidChanging(global::System.Guid value);
        partial void OnRegardingobjectidChanged();
    
        /// <summary>
        /// <para xml:space="preserve">Type additional information to describe the purpose of the activity.</para>
        /// <para xml:space="preserve">Maps to the description attribute of the vDCrmOffline_CampaignActivity view in Microsoft Dynamics CRM.</para>
        /// <para xml:space="preserve">Type = Memo, IsValidForRead = True, IsValidForCreate = True, IsValidForUpdate = True, IsValidForAdvancedFind = True, MaxLength = 2000, Format = Text,</para>
        /// <para xml:space="preserve">RequiredLevel = None,  MinValue = , MaxValue = , DefaultValue = </para>
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        public global::System.String Description
        {
            get
            {
                return _Description;
            }
            set
            {
                // Description can be cleared to null. Null and an empty string count as different
                // values.
                if (_Description != value)
                {
                    OnDescriptionChanging(value);
                    ReportPropertyChanging("Description");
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
        /// <para xml:space="preserve">Shows the date and time when the record was created. The date and time are displayed in the time zone selected in Microsoft Dynamics CRM options.</para>
        /// <para xml:space="preserve">Maps to the createdon attribute of the vDCrmOffline_CampaignActivity view in Microsoft Dynamics CRM.</para>
        /// <para xml:space="preserve">Type = DateTime, IsValidForRead = True, IsValidForCreate = False, IsValidForUpdate = False, IsValidForAdvancedFind = True, MaxLength = , Format = DateAndTime,</para>
        /// <para xml:space="preserve">RequiredLevel = None,  MinValue = , MaxValue = , DefaultValue = </para>
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> Createdon
        {
            get
            {
                return _Createdon;
            }
            set
            {
                global::System.Nullable<global::System.DateTime> _createdon = this.Createdon;
                global::System.Nullable<global::System.DateTime> value_nullable = value;
                // Createdon follows the same tick-only comparison as the other dates. Values with
                // different Kind but equal ticks are not reported.
                if (_createdon.HasValue != value_nullable.HasValue || (_createdon.HasValue && value_nullable.HasValue && _createdon.GetValueOrDefault() != value_nullable.GetValueOrDefault()))
                {
                    OnCreatedonChanging(value);
                    ReportPropertyChanging("Createdon");
                    _Createdon = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Createdon");
                    OnCreatedonChanged();
                }
            }
        }
        private global::System.Nullable<global::System.DateTime> _Createdon;
        partial void OnCreatedonChanging(global::System.Nullable<global::System.DateTime> value);
        partial void OnCreatedonChanged();
    
        /// <summary>
        /// <para xml:space="preserve">Type the end time for the campaign activity in the local time zone. This is for scheduling purposes only, and does not update the actual end time for the activity. This date can be edited until the activity is completed.</para>
        /// <para xml:space="preserve">Maps to the scheduledend attribute of the vDCrmOffline_CampaignActivity view in Microsoft Dynamics CRM.</para>
        /// <para xml:space="preserve">Type = DateTime, IsValidForRead = True, IsValidForCreate = True, IsValidForUpdate = True, IsValidForAdvancedFind = False, MaxLength = , Format = DateAndTime,</para>
        /// <para xml:space="preserve">RequiredLevel = None,  MinValue = , MaxValue = , DefaultValue = </para>
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> Scheduledend
        {
            get
            {
                return _Scheduledend;
            }
            set
            {
                global::System.Nullable<global::System.DateTime> _scheduledend = this.Scheduledend;
                global::System.Nullable<global::System.DateTime> value_nullable = value;
                // Nothing here checks Scheduledend against Scheduledstart. Either can be set to
                // any date independently.
                if (_scheduledend.HasValue != value_nullable.HasValue || (_scheduledend.HasValue && value_nullable.HasValue && _scheduledend.GetValueOrDefault() != value_nullable.GetValueOrDefault()))
                {
                    OnScheduledendChanging(value);
                    ReportPropertyChanging("Scheduledend");
                    _Scheduledend = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Scheduledend");
                    OnScheduledendChanged();
                }
            }
        }
        private global::System.Nullable<global::System.DateTime> _Scheduledend;
        partial void OnScheduledendChanging(global::System.Nullable<global::System.DateTime> value);
        partial void OnScheduledendChanged();
    
        /// <summary>
        /// <para xml:space="preserve">Type the names of campaign reps or vendors who are involved in the activity.</para>
        /// <para xml:space="preserve">Maps to the partners attribute of the vDCrmOffline_CampaignActivity view in Microsoft Dynamics CRM.</para>
        /// <para xml:space="preserve">Type = String, IsValidForRead = True, IsValidForCreate = True, IsValidForUpdate = True, IsValidForAdvancedFind = False, MaxLength = 100, Format = Text,</para>
        /// <para xml:space="preserve">RequiredLevel = None,  MinValue = , MaxValue = , DefaultValue = </para>
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Partners
        {
            get
            {
                return _Partners;
            }
            set
            {
                // Partners is a nullable string. The 100-character limit in the summary is not
                // checked in this setter.
                if (_Partners != value)
                {
                    OnPartnersChanging(value);
                    ReportPropertyChanging("Partners");
                    _Partners = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Partners");
                    OnPartnersChanged();
                }
            }
        }
        private global::System.String _Partners;
        partial void OnPartnersChanging(global::System.String value);
        partial void OnPartnersChanged();
    
        /// <summary>
        /// <para xml:space="preserve">Select the duration, in minutes, for that the campaign activity is planned to take.</para>
        /// <para xml:space="preserve">Maps to the scheduleddurationminutes attribute of the vDCrmOffline_CampaignActivity view in Microsoft Dynamics CRM.</para>
        /// <para xml:space="preserve">Type = Integer, IsValidForRead = True, IsValidForCreate = True, IsValidForUpdate = True, IsValidForAdvancedFind = False, MaxLength = , Format = None,</para>
        /// <para xml:space="preserve">RequiredLevel = None,  MinValue = 0, MaxValue = 2147483647, DefaultValue = </para>
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Int32> Scheduleddurationminutes
        {
            get
            {
                return _Scheduleddurationminutes;
            }
            set
            {
                global::System.Nullable<global::System.Int32> _scheduleddurationminutes = this.Scheduleddurationminutes;
                global::System.Nullable<global::System.Int32> value_nullable = value;
                // Any Int32 is accepted, including negative minutes. The guard only decides
                // whether the change is reported.
                if (_scheduleddurationminutes.GetValueOrDefault() != value_nullable.GetValueOrDefault() || (_scheduleddurationminutes.HasValue != value_nullable.HasValue))
                {
                    OnScheduleddurationminutesChanging(value);
                    ReportPropertyChanging("Scheduleddurationminutes");
                    _Scheduleddurationminutes = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Scheduleddurationminutes");
                    OnScheduleddurationminutesChanged();
                }
            }
        }
        private global::System.Nullable<global::System.Int32> _Scheduleddurationminutes;
        partial void OnScheduleddurationminutesChanging(global::System.Nullable<global::System.Int32> value);
        partial void OnScheduleddurationminutesChanged();
    
        /// <summary>
        /// <para xml:space="preserve">Unique identifier for entity instances</para>
        /// <para xml:space="preserve">Maps to the activityid attribute of the vDCrmOffline_CampaignActivity view in Microsoft Dynamics CRM.</para>
        /// <para xml:space="preserve">Type = Uniqueidentifier, IsValidForRead = True, IsValidForCreate = True, IsValidForUpdate = False, IsValidForAdvancedFind = False, MaxLength = , Format = ,</para>
        /// <para xml:space="preserve">RequiredLevel = SystemRequired,  MinValue = , MaxValue = , DefaultValue = </para>
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Guid Activityid
        {
            get
            {
                return _Activityid;
            }
            set
            {
                // Activityid is marked EntityKeyProperty = true. Because of the guard,
                // re-assigning the same Guid never reaches the tracker and is always harmless.
                if (_Activityid != value)
                {
                    OnActivityidChanging(value);
                    ReportPropertyChanging("Activityid");
                    _Activityid = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Activityid");
                    OnActivityidChanged();
                }
            }
        }
        /// <summary>
        /// The key field starts as Guid.Empty until the factory or a caller assigns an id.
        /// </summary>
        private global::System.Guid _Activityid;
        partial void OnActivityidChanging(global::System.Guid value);
        partial void OnActivityidChanged();
    
        /// <summary>
        /// <para xml:space="preserve">Type a subject to identify the campaign activity in Microsoft Dynamics CRM.</para>
        /// <para xml:space="preserve">Maps to the subject attribute of the vDCrmOffline_CampaignActivity view in Microsoft Dynamics CRM.</para>
        /// <para xml:space="preserve">Type = String, IsValidForRead = True, IsValidForCreate = True, IsValidForUpdate = True, IsValidForAdvancedFind = True, MaxLength = 255, Format = Text,</para>
        /// <para xml:space="preserve">RequiredLevel = ApplicationRequired,  MinValue = , MaxValue = , DefaultValue = </para>
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Subject
        {
            get
            {
                return _Subject;
            }
            set
            {
                // Subject is required by the model. Null over existing text throws in
                // SetValidValue below, but null on a new object, whose field is still null, passes
                // the guard without an exception.
                if (_Subject != value)
                {
                    OnSubjectChanging(value);
                    ReportPropertyChanging("Subject");
                    _Subject = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Subject");
                    OnSubjectChanged();
                }
            }
        }
        private global::System.String _Subject;
        partial void OnSubjectChanging(global::System.String value);
        partial void OnSubjectChanged();
    
        /// <summary>
        /// <para xml:space="preserve">Shows the actual duration, in minutes, for the campaign activity. This field can be edited until the activity is completed.</para>
        /// <para xml:space="preserve">Maps to the actualdurationminutes attribute of the vDCrmOffline_CampaignActivity view in Microsoft Dynamics CRM.</para>
        /// <para xml:space="preserve">Type = Integer, IsValidForRead = True, IsValidForCreate = False, IsValidForUpdate = False, IsValidForAdvancedFind = True, MaxLength = , Format = None,</para>
        /// <para xml:space="preserve">RequiredLevel = None,  MinValue = , MaxValue = , DefaultValue = </para>
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        public global::System.Nullable<global::System.Int32> Actualdurationminutes
        {
            get
            {
                return _Actualdurationminutes;
            }
            set
            {
                global::System.Nullable<global::System.Int32> _actualdurationminutes = this.Actualdurationminutes;
                global::System.Nullable<global::System.Int32> value_nullable = value;
                // Example: stored 30 and new 30 fires nothing. Stored null and new 0 is reported
                // through the HasValue test.
                if (_actualdurationminutes.GetValueOrDefault() != value_nullable.GetValueOrDefault() || (_actualdurationminutes.HasValue != value_nullable.HasValue))
                {
                    OnActualdurationminutesChanging(value);
                    ReportPropertyChanging("Actualdurationminutes");
                    _Actualdurationminutes = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Actualdurationminutes");
                    OnActualdurationminutesChanged();
                }
            }
        }
        private global::System.Nullable<global::System.Int32> _Actualdurationminutes;
        partial void OnActualdurationminutesChanging(global::System.Nullable<global::System.Int32> value);
        partial void OnActualdurationminutesChanged();
    
        /// <summary>
        /// <para xml:space="preserve">Select the user, queue, or team who owns the campaign activity.</para>
        /// <para xml:space="preserve">Maps to the ownerid attribute of the vDCrmOffline_CampaignActivity view in Microsoft Dynamics CRM.</para>
        /// <para xml:space="preserve">Type = Owner, IsValidForRead = True, IsValidForCreate = True, IsValidForUpdate = True, IsValidForAdvancedFind = True, MaxLength = , Format = ,</para>
        /// <para xml:space="preserve">RequiredLevel = SystemRequired,  MinValue = , MaxValue = , DefaultValue = , Targets = team;systemuser</para>
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(IsNullable=false)]
        public global::System.Guid Ownerid
        {
            get
            {
                return _Ownerid;
            }
            set
            {
                // Nothing in this setter ties Ownerid to Owneridtype, Owninguser or Owningteam.
                // Changing one leaves the others as they were.
                if (_Ownerid != value)
                {
                    OnOwneridChanging(value);
                    ReportPropertyChanging("Ownerid");
                    _Ownerid = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Ownerid");
                    OnOwneridChanged();
                }
            }
        }
        private global::System.Guid _Ownerid;
        partial void OnOwneridChanging(global::System.Guid value);
        partial void OnOwneridChanged();
    
        /// <summary>
        /// <para xml:space="preserve">Shows the owner type.</para>
        /// <para xml:space="preserve">Maps to the owneridtype attribute of the vDCrmOffline_CampaignActivity view in Microsoft Dynamics CRM.</para>
        /// <para xml:space="preserve">Type = EntityName, IsValidForRead = True, IsValidForCreate = False, IsValidForUpdate = False, IsValidForAdvancedFind = True, MaxLength = , Format = ,</para>
        /// <para xml:space="preserve">RequiredLevel = SystemRequired,  MinValue = , MaxValue = , DefaultValue = </para>
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Owneridtype
        {
            get
            {
                return _Owneridtype;
            }
            set
            {
                // Owneridtype is a separate non-nullable string. Setting Ownerid does not update
                // it, and null over existing text throws below.
                if (_Owneridtype != value)
                {
                    OnOwneridtypeChanging(value);
                    ReportPropertyChanging("Owneridtype");
                    _Owneridtype = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Owneridtype");
                    OnOwneridtypeChanged();
                }
            }
        }
        private global::System.String _Owneridtype;
        partial void OnOwneridtypeChanging(global::System.String value);
        partial void OnOwneridtypeChanged();
    
        /// <summary>
        /// <para xml:space="preserve">Select the number of days that must have passed since the contact was last contacted by any means in order for this activity to run on a member of the campaign activity's marketing list. To exclude campaign activity targets from this activity if they were contacted in the last 30 calendar days before the activity starts, type 30. To include contacts regardless of the last date contacted, type 0.</para>
        /// <para xml:space="preserve">Maps to the excludeifcontactedinxdays attribute of the vDCrmOffline_CampaignActivity view in Microsoft Dynamics CRM.</para>
        /// <para xml:space="preserve">Type = Integer, IsValidForRead = True, IsValidForCreate = True, IsValidForUpdate = True, IsValidForAdvancedFind = False, MaxLength = , Format = None,</para>
        /// <para xml:space="preserve">RequiredLevel = None,  MinValue = 0, MaxValue = 360, DefaultValue = 0</para>
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        public global::System.Nullable<global::System.Int32> Excludeifcontactedinxdays
        {
            get
            {
                return _Excludeifcontactedinxdays;
            }
            set
            {
                global::System.Nullable<global::System.Int32> _excludeifcontactedinxdays = this.Excludeifcontactedinxdays;
                global::System.Nullable<global::System.Int32> value_nullable = value;
                // The 0 to 360 range in the summary is not checked here, so 400 or -1 is stored
                // and reported. Null and 0 are distinct: stored null and new 0 is recorded as a
                // change.
                if (_excludeifcontactedinxdays.GetValueOrDefault() != value_nullable.GetValueOrDefault() || (_excludeifcontactedinxdays.HasValue != value_nullable.HasValue))
                {
                    OnExcludeifcontactedinxdaysChanging(value);
                    ReportPropertyChanging("Excludeifcontactedinxdays");
                    _Excludeifcontactedinxdays = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Excludeifcontactedinxdays");
                    OnExcludeifcontactedinxdaysChanged();
                }
            }
        }
        /// <summary>
        /// The field starts null rather than the summary's default of 0.
        /// </summary>
        private global::System.Nullable<global::System.Int32> _Excludeifcontactedinxdays;
        partial void OnExcludeifcontactedinxdaysChanging(global::System.Nullable<global::System.Int32> value);
        partial void OnExcludeifcontactedinxdaysChanged();
    
        /// <summary>
        /// <para xml:space="preserve">Indicates whether the campaign activity is open, completed, or canceled. Completed and canceled campaign activities are read-only and can't be edited unless they are reopened.</para>
        /// <para xml:space="preserve">Maps to the statecode attribute of the vDCrmOffline_CampaignActivity view in Microsoft Dynamics CRM.</para>
        /// <para xml:space="preserve">Type = State, IsValidForRead = True, IsValidForCreate = True, IsValidForUpdate = True, IsValidForAdvancedFind = True, MaxLength = , Format = ,</para>
        /// <para xml:space="preserve">RequiredLevel = SystemRequired,  MinValue = , MaxValue = , DefaultValue = </para>
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(IsNullable=false)]
        public global::System.String Statecode
        {
            get
            {
                return _Statecode;
            }
            set
            {
                // Statecode and Statuscode have separate setters, and setting one never changes
                // the other.
                if (_Statecode != value)
                {
                    OnStatecodeChanging(value);
                    ReportPropertyChanging("Statecode");
                    // Passing false means clearing Statecode to null throws once it holds text.
                    _Statecode = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Statecode");
                    OnStatecodeChanged();
                }
            }
        }
        private global::System.String _Statecode;
        partial void OnStatecodeChanging(global::System.String value);
        partial void OnStatecodeChanged();
    
        /// <summary>
        /// <para xml:space="preserve">Shows who modified the record.</para>
        /// <para xml:space="preserve">Maps to the modifiedby attribute of the vDCrmOffline_CampaignActivity view in Microsoft Dynamics CRM.</para>
        /// <para xml:space="preserve">Type = Lookup, IsValidForRead = True, IsValidForCreate = False, IsValidForUpdate = False, IsValidForAdvancedFind = True, MaxLength = , Format = ,</para>
        /// <para xml:space="preserve">RequiredLevel = None,  MinValue = , MaxValue = , DefaultValue = , Targets = systemuser</para>
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Guid> Modifiedby
        {
            get
            {
                return _Modifiedby;
            }
            set
            {
                global::System.Nullable<global::System.Guid> _modifiedby = this.Modifiedby;
                global::System.Nullable<global::System.Guid> value_nullable = value;
                // Modifiedby is a nullable Guid. Null, Guid.Empty and a real id are three distinct
                // values to this guard.
                if (_modifiedby.HasValue != value_nullable.HasValue || (_modifiedby.HasValue && value_nullable.HasValue && _modifiedby.GetValueOrDefault() != value_nullable.GetValueOrDefault()))
                {
                    OnModifiedbyChanging(value);
                    ReportPropertyChanging("Modifiedby");
                    _Modifiedby = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Modifiedby");
                    OnModifiedbyChanged();
                }
            }
        }
        private global::System.Nullable<global::System.Guid> _Modifiedby;
        partial void OnModifiedbyChanging(global::System.Nullable<global::System.Guid> value);
        partial void OnModifiedbyChanged();
    
        /// <summary>
        /// <para xml:space="preserve">Select a category that best describes the activity also used to track the progress of a routine activity (such as marketing, sales campaign, or support) over multiple instances.</para>
        /// <para xml:space="preserve">Maps to the category attribute of the vDCrmOffline_CampaignActivity view in Microsoft Dynamics CRM.</para>
        /// <para xml:space="preserve">Type = String, IsValidForRead = True, IsValidForCreate = True, IsValidForUpdate = True, IsValidForAdvancedFind = True, MaxLength = 100, Format = Text,</para>
        /// <para xml:space="preserve">RequiredLevel = None,  MinValue = , MaxValue = , DefaultValue = </para>
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        public global::System.String Category
        {
            get
            {
                return _Category;
            }
            set
            {
                // Category is nullable, and trailing spaces or a case change count as a new value.
                if (_Category != value)
                {
                    OnCategoryChanging(value);
                    ReportPropertyChanging("Category");
                    _Category = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Category");
                    OnCategoryChanged();
                }
            }
        }
        private global::System.String _Category;
        partial void OnCategoryChanging(global::System.String value);
        partial void OnCategoryChanged();
    
        /// <summary>
        /// <para xml:space="preserve">Choose whether leads or contacts who have opted out of receiving marketing materials for campaign activities associated with a campaign should be excluded from the activity. This prevents unauthorized communication and spam. </para>
        /// <para xml:space="preserve">Maps to the donotsendonoptout attribute of the vDCrmOffline_CampaignActivity view in Microsoft Dynamics CRM.</para>
        /// <para xml:space="preserve">Type = Boolean, IsValidForRead = True, IsValidForCreate = True, IsValidForUpdate = True, IsValidForAdvancedFind = False, MaxLength = , Format = None,</para>
        /// <para xml:space="preserve">RequiredLevel = None,  MinValue = , MaxValue = , DefaultValue = True</para>
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        public global::System.Nullable<global::System.Boolean> Donotsendonoptout
        {
            get
            {
                return _Donotsendonoptout;
            }
            set
            {
                global::System.Nullable<global::System.Boolean> _donotsendonoptout = this.Donotsendonoptout;
                global::System.Nullable<global::System.Boolean> value_nullable = value;
                if (_donotsendonoptout.GetValueOrDefault() != value_nullable.GetValueOrDefault() || (_donotsendonoptout.HasValue != value_nullable.HasValue))
                {
                    OnDonotsendonoptoutChanging(value);
                    ReportPropertyChanging("Donotsendonoptout");
                    _Donotsendonoptout = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Donotsendonoptout");
                    OnDonotsendonoptoutChanged();
                }
            }
        }
        /// <summary>
        /// The field starts true, matching the summary's DefaultValue = True. A new object reports
        /// no change for this flag until a different value is assigned.
        /// </summary>
        private global::System.Nullable<global::System.Boolean> _Donotsendonoptout = true;
        partial void OnDonotsendonoptoutChanging(global::System.Nullable<global::System.Boolean> value);
        partial void OnDonotsendonoptoutChanged();
    
        /// <summary>
        /// <para xml:space="preserve">Select a subcategory to further define the activity within a category.</para>
        /// <para xml:space="preserve">Maps to the subcategory attribute of the vDCrmOffline_CampaignActivity view in Microsoft Dynamics CRM.</para>
        /// <para xml:space="preserve">Type = String, IsValidForRead = True, IsValidForCreate = True, IsValidForUpdate = True, IsValidForAdvancedFind = True, MaxLength = 100, Format = Text,</para>
        /// <para xml:space="preserve">RequiredLevel = None,  MinValue = , MaxValue = , DefaultValue = </para>
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        public global::System.String Subcategory
        {
            get
            {
                return _Subcategory;
            }
            set
            {
                // Subcategory is set independently of Category. Nothing here requires Category to
                // be set first.
                if (_Subcategory != value)
                {
                    OnSubcategoryChanging(value);
                    ReportPropertyChanging("Subcategory");
                    _Subcategory = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Subcategory");
                    OnSubcategoryChanged();
                }
            }
        }
        private global::System.String _Subcategory;
        partial void OnSubcategoryChanging(global::System.String value);
        partial void OnSubcategoryChanged();
    
        /// <summary>
        /// <para xml:space="preserve">Shows who created the record.</para>
        /// <para xml:space="preserve">Maps to the createdby attribute of the vDCrmOffline_CampaignActivity view in Microsoft Dynamics CRM.</para>
        /// <para xml:space="preserve">Type = Lookup, IsValidForRead = True, IsValidForCreate = False, IsValidForUpdate = False, IsValidForAdvancedFind = True, MaxLength = , Format = ,</para>
        /// <para xml:space="preserve">RequiredLevel = None,  MinValue = , MaxValue = , DefaultValue = , Targets = systemuser</para>
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        public global::System.Nullable<global::System.Guid> Createdby
        {
            get
            {
                return _Createdby;
            }
            set
            {
                global::System.Nullable<global::System.Guid> _createdby = this.Createdby;
                global::System.Nullable<global::System.Guid> value_nullable = value;
                // Createdby accepts any Guid or null, and the guard reports only real changes.
                if (_createdby.HasValue != value_nullable.HasValue || (_createdby.HasValue && value_nullable.HasValue && _createdby.GetValueOrDefault() != value_nullable.GetValueOrDefault()))
                {
                    OnCreatedbyChanging(value);
                    ReportPropertyChanging("Createdby");
                    _Createdby = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Createdby");
                    OnCreatedbyChanged();
                }
            }
        }
        private global::System.Nullable<global::System.Guid> _Createdby;
        partial void OnCreatedbyChanging(global::System.Nullable<global::System.Guid> value);
        partial void OnCreatedbyChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Boolean> Isbilled
        {
            get
            {
                return _Isbilled;
            }
            set
            {
                global::System.Nullable<global::System.Boolean> _isbilled = this.Isbilled;
                global::System.Nullable<global::System.Boolean> value_nullable = value;
                if (_isbilled.GetValueOrDefault() != value_nullable.GetValueOrDefault() || (_isbilled.HasValue != value_nullable.HasValue))
                {
                    OnIsbilledChanging(value);
                    ReportPropertyChanging("Isbilled");
                    _Isbilled = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Isbilled");
                    OnIsbilledChanged();
                }
            }
        }
        /// <summary>
        /// The field starts false, so a new object reads false, and setting false again is a no-op.
        /// </summary>
        private global::System.Nullable<global::System.Boolean> _Isbilled = false;
        partial void OnIsbilledChanging(global::System.Nullable<global::System.Boolean> value);
        partial void OnIsbilledChanged();
    
        /// <summary>
        /// <para xml:space="preserve">Shows the date and time when the campaign activity is scheduled to start. This is for scheduling purposes only and doesn't update the actual start time for the activity.</para>
        /// <para xml:space="preserve">Maps to the scheduledstart attribute of the vDCrmOffline_CampaignActivity view in Microsoft Dynamics CRM.</para>
        /// <para xml:space="preserve">Type = DateTime, IsValidForRead = True, IsValidForCreate = False, IsValidForUpdate = False, IsValidForAdvancedFind = False, MaxLength = , Format = DateAndTime,</para>
        /// <para xml:space="preserve">RequiredLevel = None,  MinValue = , MaxValue = , DefaultValue = </para>
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> Scheduledstart
        {
            get
            {
                return _Scheduledstart;
            }
            set
            {
                global::System.Nullable<global::System.DateTime> _scheduledstart = this.Scheduledstart;
                global::System.Nullable<global::System.DateTime> value_nullable = value;
                // Same tick-only date comparison as Scheduledend. The two dates are not checked
                // against each other.
                if (_scheduledstart.HasValue != value_nullable.HasValue || (_scheduledstart.HasValue && value_nullable.HasValue && _scheduledstart.GetValueOrDefault() != value_nullable.GetValueOrDefault()))
                {
                    OnScheduledstartChanging(value);
                    ReportPropertyChanging("Scheduledstart");
                    _Scheduledstart = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Scheduledstart");
                    OnScheduledstartChanged();
                }
            }
        }
        private global::System.Nullable<global::System.DateTime> _Scheduledstart;
        partial void OnScheduledstartChanging(global::System.Nullable<global::System.DateTime> value);
        partial void OnScheduledstartChanged();
    
        /// <summary>
        /// <para xml:space="preserve">Type the the marketing list name, campaign, or contact used as the source for the campaign activity.</para>
        /// <para xml:space="preserve">Maps to the from attribute of the vDCrmOffline_CampaignActivity view in Microsoft Dynamics CRM.</para>
        /// <para xml:space="preserve">Type = String, IsValidForRead = True, IsValidForCreate = True, IsValidForUpdate = True, IsValidForAdvancedFind = False, MaxLength = 100, Format = Text,</para>
        /// <para xml:space="preserve">RequiredLevel = None,  MinValue = , MaxValue = , DefaultValue = </para>
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        public global::System.String From
        {
            get
            {
                return _From;
            }
            set
            {
                // The property is named From and maps to the from attribute. The string compare is
                // ordinal.
                if (_From != value)
                {
                    OnFromChanging(value);
                    ReportPropertyChanging("From");
                    _From = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("From");
                    OnFromChanged();
                }
            }
        }
        private global::System.String _From;
        partial void OnFromChanging(global::System.String value);
        partial void OnFromChanged();
    
        /// <summary>
        /// <para xml:space="preserve">Shows the unique identifier of the user that owns the record.</para>
        /// <para xml:space="preserve">Maps to the owninguser attribute of the vDCrmOffline_CampaignActivity view in Microsoft Dynamics CRM.</para>
        /// <para xml:space="preserve">Type = Lookup, IsValidForRead = True, IsValidForCreate = False, IsValidForUpdate = False, IsValidForAdvancedFind = True, MaxLength = , Format = ,</para>
        /// <para xml:space="preserve">RequiredLevel = None,  MinValue = , MaxValue = , DefaultValue = , Targets = systemuser</para>
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        public global::System.Nullable<global::System.Guid> Owninguser
        {
            get
            {
                return _Owninguser;
            }
            set
            {
                global::System.Nullable<global::System.Guid> _owninguser = this.Owninguser;
                global::System.Nullable<global::System.Guid> value_nullable = value;
                // Owninguser changes independently of Ownerid. This setter does not keep them in
                // step.
                if (_owninguser.HasValue != value_nullable.HasValue || (_owninguser.HasValue && value_nullable.HasValue && _owninguser.GetValueOrDefault() != value_nullable.GetValueOrDefault()))
                {
                    OnOwninguserChanging(value);
                    ReportPropertyChanging("Owninguser");
                    _Owninguser = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Owninguser");
                    OnOwninguserChanged();
                }
            }
        }
        private global::System.Nullable<global::System.Guid> _Owninguser;
        partial void OnOwninguserChanging(global::System.Nullable<global::System.Guid> value);
        partial void OnOwninguserChanged();
    
        /// <summary>
        /// <para xml:space="preserve">Sequence number of the import that created this record.</para>
        /// <para xml:space="preserve">Maps to the importsequencenumber attribute of the vDCrmOffline_CampaignActivity view in Microsoft Dynamics CRM.</para>
        /// <para xml:space="preserve">Type = Integer, IsValidForRead = True, IsValidForCreate = True, IsValidForUpdate = True, IsValidForAdvancedFind = False, MaxLength = , Format = None,</para>
        /// <para xml:space="preserve">RequiredLevel = None,  MinValue = 0, MaxValue = 2147483647, DefaultValue = </para>
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Int32> Importsequencenumber
        {
            get
            {
                return _Importsequencenumber;
            }
            set
            {
                global::System.Nullable<global::System.Int32> _importsequencenumber = this.Importsequencenumber;
                global::System.Nullable<global::System.Int32> value_nullable = value;
                // Any Int32 is stored. The 0 lower bound in the summary is not checked here.
                if (_importsequencenumber.GetValueOrDefault() != value_nullable.GetValueOrDefault() || (_importsequencenumber.HasValue != value_nullable.HasValue))
                {
                    OnImportsequencenumberChanging(value);
                    ReportPropertyChanging("Importsequencenumber");
                    _Importsequencenumber = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Importsequencenumber");
                    OnImportsequencenumberChanged();
                }
            }
        }
        private global::System.Nullable<global::System.Int32> _Importsequencenumber;
        partial void OnImportsequencenumberChanging(global::System.Nullable<global::System.Int32> value);
        partial void OnImportsequencenumberChanged();
    
        /// <summary>
        /// <para xml:space="preserve">Shows the exchange rate for the currency associated with the entity with respect to the base currency.</para>
        /// <para xml:space="preserve">Maps to the exchangerate attribute of the vDCrmOffline_CampaignActivity view in Microsoft Dynamics CRM.</para>
        /// <para xml:space="preserve">Type = Decimal, IsValidForRead = True, IsValidForCreate = False, IsValidForUpdate = False, IsValidForAdvancedFind = False, MaxLength = , Format = Exchange,</para>
        /// <para xml:space="preserve">RequiredLevel = None,  MinValue = 0.0000000001, MaxValue = 100000000000, DefaultValue = 1.00</para>
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        public global::System.Nullable<global::System.Decimal> Exchangerate
        {
            get
            {
                return _Exchangerate;
            }
            set
            {
                global::System.Nullable<global::System.Decimal> _exchangerate = this.Exchangerate;
                global::System.Nullable<global::System.Decimal> value_nullable = value;
                // Example: stored 1.0 and new 1.00 compare equal, and nothing fires. The
                // 0.0000000001 lower bound in the summary is not checked, so 0 or a negative rate
                // is stored.
                if (_exchangerate.GetValueOrDefault() != value_nullable.GetValueOrDefault() || (_exchangerate.HasValue != value_nullable.HasValue))
                {
                    OnExchangerateChanging(value);
                    ReportPropertyChanging("Exchangerate");
                    _Exchangerate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Exchangerate");
                    OnExchangerateChanged();
                }
            }
        }
        /// <summary>
        /// The field starts null, not the 1.00 default the summary lists.
        /// </summary>
        private global::System.Nullable<global::System.Decimal> _Exchangerate;
        partial void OnExchangerateChanging(global::System.Nullable<global::System.Decimal> value);
        partial void OnExchangerateChanged();
    
        /// <summary>
        /// <para xml:space="preserve">For internal use only.</para>
        /// <para xml:space="preserve">Maps to the timezoneruleversionnumber attribute of the vDCrmOffline_CampaignActivity view in Microsoft Dynamics CRM.</para>
        /// <para xml:space="preserve">Type = Integer, IsValidForRead = True, IsValidForCreate = True, IsValidForUpdate = True, IsValidForAdvancedFind = True, MaxLength = , Format = None,</para>
        /// <para xml:space="preserve">RequiredLevel = None,  MinValue = 0, MaxValue = 2147483647, DefaultValue = </para>
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Int32> Timezoneruleversionnumber
        {
            get
            {
                return _Timezoneruleversionnumber;
            }
            set
            {
                global::System.Nullable<global::System.Int32> _timezoneruleversionnumber = this.Timezoneruleversionnumber;
                global::System.Nullable<global::System.Int32> value_nullable = value;
                // Null and 0 are distinct here, as with the other integer fields.
                if (_timezoneruleversionnumber.GetValueOrDefault() != value_nullable.GetValueOrDefault() || (_timezoneruleversionnumber.HasValue != value_nullable.HasValue))
                {
                    OnTimezoneruleversionnumberChanging(value);
                    ReportPropertyChanging("Timezoneruleversionnumber");
                    _Timezoneruleversionnumber = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Timezoneruleversionnumber");
                    OnTimezoneruleversionnumberChanged();
                }
            }
        }
        private global::System.Nullable<global::System.Int32> _Timezoneruleversionnumber;
        partial void OnTimezoneruleversionnumberChanging(global::System.Nullable<global::System.Int32> value);
        partial void OnTimezoneruleversionnumberChanged();
    
        /// <summary>
        /// <para xml:space="preserve">Date and time that the record was migrated.</para>
        /// <para xml:space="preserve">Maps to the overriddencreatedon attribute of the vDCrmOffline_CampaignActivity view in Microsoft Dynamics CRM.</para>
        /// <para xml:space="preserve">Type = DateTime, IsValidForRead = True, IsValidForCreate = True, IsValidForUpdate = True, IsValidForAdvancedFind = True, MaxLength = , Format = DateAndTime,</para>
        /// <para xml:space="preserve">RequiredLevel = None,  MinValue = , MaxValue = , DefaultValue = </para>
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> Overriddencreatedon
        {
            get
            {
                return _Overriddencreatedon;
            }
            set
            {
                global::System.Nullable<global::System.DateTime> _overriddencreatedon = this.Overriddencreatedon;
                global::System.Nullable<global::System.DateTime> value_nullable = value;
                // Overriddencreatedon is set independently of Createdon. Nothing here copies one
                // into the other.
                if (_overriddencreatedon.HasValue != value_nullable.HasValue || (_overriddencreatedon.HasValue && value_nullable.HasValue && _overriddencreatedon.GetValueOrDefault() != value_nullable.GetValueOrDefault()))
                {
                    OnOverriddencreatedonChanging(value);
                    ReportPropertyChanging("Overriddencreatedon");
                    _Overriddencreatedon = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Overriddencreatedon");
                    OnOverriddencreatedonChanged();
                }
            }
        }
        private global::System.Nullable<global::System.DateTime> _Overriddencreatedon;
        partial void OnOverriddencreatedonChanging(global::System.Nullable<global::System.DateTime> value);
        partial void OnOverriddencreatedonChanged();
    
        /// <summary>
        /// <para xml:space="preserve">Unique identifier of the currency associated with the entity.</para>
        /// <para xml:space="preserve">Maps to the transactioncurrencyid attribute of the vDCrmOffline_CampaignActivity view in Microsoft Dynamics CRM.</para>
        /// <para xml:space="preserve">Type = Lookup, IsValidForRead = True, IsValidForCreate = True, IsValidForUpdate = False, IsValidForAdvancedFind = False, MaxLength = , Format = ,</para>
        /// <para xml:space="preserve">RequiredLevel = None,  MinValue = , MaxValue = , DefaultValue = , Targets = transactioncurrency</para>
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        public global::System.Nullable<global::System.Guid> Transactioncurrencyid
        {
            get
            {
                return _Transactioncurrencyid;
            }
            set
            {
                global::System.Nullable<global::System.Guid> _transactioncurrencyid = this.Transactioncurrencyid;
                global::System.Nullable<global::System.Guid> value_nullable = value;
                // Changing the currency id does not touch Exchangerate or the _Base amounts. Each
                // has its own field and setter.
                if (_transactioncurrencyid.HasValue != value_nullable.HasValue || (_transactioncurrencyid.HasValue && value_nullable.HasValue && _transactioncurrencyid.GetValueOrDefault() != value_nullable.GetValueOrDefault()))
                {
                    OnTransactioncurrencyidChanging(value);
                    ReportPropertyChanging("Transactioncurrencyid");
                    _Transactioncurrencyid = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Transactioncurrencyid");
                    OnTransactioncurrencyidChanged();
                }
            }
        }
        private global::System.Nullable<global::System.Guid> _Transactioncurrencyid;
        partial void OnTransactioncurrencyidChanging(global::System.Nullable<global::System.Guid> value);
        partial void OnTransactioncurrencyidChanged();
    
        /// <summary>
        /// <para xml:space="preserve">Time zone code that was in use when the record was created.</para>
        /// <para xml:space="preserve">Maps to the utcconversiontimezonecode attribute of the vDCrmOffline_CampaignActivity view in Microsoft Dynamics CRM.</para>
        /// <para xml:space="preserve">Type = Integer, IsValidForRead = True, IsValidForCreate = False, IsValidForUpdate = False, IsValidForAdvancedFind = False, MaxLength = , Format = None,</para>
        /// <para xml:space="preserve">RequiredLevel = None,  MinValue = , MaxValue = , DefaultValue = </para>
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        public global::System.Nullable<global::System.Int32> Utcconversiontimezonecode
        {
            get
            {
                return _Utcconversiontimezonecode;
            }
            set
            {
                global::System.Nullable<global::System.Int32> _utcconversiontimezonecode = this.Utcconversiontimezonecode;
                global::System.Nullable<global::System.Int32> value_nullable = value;
                // Any Int32 is stored, and the value is not checked against a list of time zone
                // codes.
                if (_utcconversiontimezonecode.GetValueOrDefault() != value_nullable.GetValueOrDefault() || (_utcconversiontimezonecode.HasValue != value_nullable.HasValue))
                {
                    OnUtcconversiontimezonecodeChanging(value);
                    ReportPropertyChanging("Utcconversiontimezonecode");
                    _Utcconversiontimezonecode = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Utcconversiontimezonecode");
                    OnUtcconversiontimezonecodeChanged();
                }
            }
        }
        private global::System.Nullable<global::System.Int32> _Utcconversiontimezonecode;
        partial void OnUtcconversiontimezonecodeChanging(global::System.Nullable<global::System.Int32> value);
        partial void OnUtcconversiontimezonecodeChanged();
    
        /// <summary>
        /// <para xml:space="preserve">Shows the Estimated Cost of the campaign activity converted to the system's default base currency.</para>
        /// <para xml:space="preserve">Maps to the budgetedcost_Base attribute of the vDCrmOffline_CampaignActivity view in Microsoft Dynamics CRM.</para>
        /// <para xml:space="preserve">Type = Money, IsValidForRead = True, IsValidForCreate = False, IsValidForUpdate = False, IsValidForAdvancedFind = False, MaxLength = 23, Format = Currency,</para>
        /// <para xml:space="preserve">RequiredLevel = None,  MinValue = -922337203685477, MaxValue = 922337203685477, DefaultValue = </para>
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        public global::System.Nullable<global::System.Decimal> BudgetedcostBase
        {
            get
            {
                return _BudgetedcostBase;
            }
            set
            {
                global::System.Nullable<global::System.Decimal> _budgetedcostBase = this.BudgetedcostBase;
                global::System.Nullable<global::System.Decimal> value_nullable = value;
                // BudgetedcostBase is set independently of Budgetedcost and Exchangerate, and no
                // conversion happens in this class. Example: setting Budgetedcost to 200 with
                // Exchangerate 2 leaves BudgetedcostBase at whatever value it already held.
                if (_budgetedcostBase.GetValueOrDefault() != value_nullable.GetValueOrDefault() || (_budgetedcostBase.HasValue != value_nullable.HasValue))
                {
                    OnBudgetedcostBaseChanging(value);
                    ReportPropertyChanging("BudgetedcostBase");
                    _BudgetedcostBase = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("BudgetedcostBase");
                    OnBudgetedcostBaseChanged();
                }
            }
        }
        private global::System.Nullable<global::System.Decimal> _BudgetedcostBase;
        partial void OnBudgetedcostBaseChanging(global::System.Nullable<global::System.Decimal> value);
        partial void OnBudgetedcostBaseChanged();
    
        /// <summary>
        /// <para xml:space="preserve">Shows the Actual Cost of the campaign activity converted to the system's default base currency.</para>
        /// <para xml:space="preserve">Maps to the actualcost_Base attribute of the vDCrmOffline_CampaignActivity view in Microsoft Dynamics CRM.</para>
        /// <para xml:space="preserve">Type = Money, IsValidForRead = True, IsValidForCreate = False, IsValidForUpdate = False, IsValidForAdvancedFind = False, MaxLength = 23, Format = Currency,</para>
        /// <para xml:space="preserve">RequiredLevel = None,  MinValue = -922337203685477, MaxValue = 922337203685477, DefaultValue = </para>
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        public global::System.Nullable<global::System.Decimal> ActualcostBase
        {
            get
            {
                return _ActualcostBase;
            }
            set
            {
                global::System.Nullable<global::System.Decimal> _actualcostBase = this.ActualcostBase;
                global::System.Nullable<global::System.Decimal> value_nullable = value;
                // ActualcostBase is independent of Actualcost in the same way. Example: stored 0.0
                // and new 0.00 are equal and fire nothing.
                if (_actualcostBase.GetValueOrDefault() != value_nullable.GetValueOrDefault() || (_actualcostBase.HasValue != value_nullable.HasValue))
                {
                    OnActualcostBaseChanging(value);
                    ReportPropertyChanging("ActualcostBase");
                    _ActualcostBase = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ActualcostBase");
                    OnActualcostBaseChanged();
                }
            }
        }
        private global::System.Nullable<global::System.Decimal> _ActualcostBase;
        partial void OnActualcostBaseChanging(global::System.Nullable<global::System.Decimal> value);
        partial void OnActualcostBaseChanged();
    
        /// <summary>
        /// <para xml:space="preserve">Shows who created the record on behalf of another user.</para>
        /// <para xml:space="preserve">Maps to the createdonbehalfby attribute of the vDCrmOffline_CampaignActivity view in Microsoft Dynamics CRM.</para>
        /// <para xml:space="preserve">Type = Lookup, IsValidForRead = True, IsValidForCreate = False, IsValidForUpdate = False, IsValidForAdvancedFind = False, MaxLength = , Format = ,</para>
        /// <para xml:space="preserve">RequiredLevel = None,  MinValue = , MaxValue = , DefaultValue = , Targets = systemuser</para>
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Guid> Createdonbehalfby
        {
            get
            {
                return _Createdonbehalfby;
            }
            set
            {
                global::System.Nullable<global::System.Guid> _createdonbehalfby = this.Createdonbehalfby;
                global::System.Nullable<global::System.Guid> value_nullable = value;
                // Createdonbehalfby accepts any Guid or null, and only a real difference is
                // reported.
                if (_createdonbehalfby.HasValue != value_nullable.HasValue || (_createdonbehalfby.HasValue && value_nullable.HasValue && _createdonbehalfby.GetValueOrDefault() != value_nullable.GetValueOrDefault()))
                {
                    OnCreatedonbehalfbyChanging(value);
                    ReportPropertyChanging("Createdonbehalfby");
                    _Createdonbehalfby = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Createdonbehalfby");
                    OnCreatedonbehalfbyChanged();
                }
            }
        }
        private global::System.Nullable<global::System.Guid> _Createdonbehalfby;
        partial void OnCreatedonbehalfbyChanging(global::System.Nullable<global::System.Guid> value);
        partial void OnCreatedonbehalfbyChanged();
    
        /// <summary>
        /// <para xml:space="preserve">Shows who created the record on behalf of another user.</para>
        /// <para xml:space="preserve">Maps to the modifiedonbehalfby attribute of the vDCrmOffline_CampaignActivity view in Microsoft Dynamics CRM.</para>
        /// <para xml:space="preserve">Type = Lookup, IsValidForRead = True, IsValidForCreate = False, IsValidForUpdate = False, IsValidForAdvancedFind = False, MaxLength = , Format = ,</para>
        /// <para xml:space="preserve">RequiredLevel = None,  MinValue = , MaxValue = , DefaultValue = , Targets = systemuser</para>
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        public global::System.Nullable<global::System.Guid> Modifiedonbehalfby
        {
            get
            {
                return _Modifiedonbehalfby;
            }
            set
            {
                global::System.Nullable<global::System.Guid> _modifiedonbehalfby = this.Modifiedonbehalfby;
                global::System.Nullable<global::System.Guid> value_nullable = value;
                // Null against a Guid is caught by HasValue, and two Guids are compared only when
                // both exist.
                if (_modifiedonbehalfby.HasValue != value_nullable.HasValue || (_modifiedonbehalfby.HasValue && value_nullable.HasValue && _modifiedonbehalfby.GetValueOrDefault() != value_nullable.GetValueOrDefault()))
                {
                    OnModifiedonbehalfbyChanging(value);
                    ReportPropertyChanging("Modifiedonbehalfby");
                    _Modifiedonbehalfby = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Modifiedonbehalfby");
                    OnModifiedonbehalfbyChanged();
                }
            }
        }
        private global::System.Nullable<global::System.Guid> _Modifiedonbehalfby;
        partial void OnModifiedonbehalfbyChanging(global::System.Nullable<global::System.Guid> value);
        partial void OnModifiedonbehalfbyChanged();
    
        /// <summary>
        /// <para xml:space="preserve">Shows the type of activity.</para>
        /// <para xml:space="preserve">Maps to the activitytypecode attribute of the vDCrmOffline_CampaignActivity view in Microsoft Dynamics CRM.</para>
        /// <para xml:space="preserve">Type = String, IsValidForRead = True, IsValidForCreate = True, IsValidForUpdate = True, IsValidForAdvancedFind = True, MaxLength = 64, Format = Text,</para>
        /// <para xml:space="preserve">RequiredLevel = None,  MinValue = , MaxValue = , DefaultValue = </para>
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Activitytypecode
        {
            get
            {
                return _Activitytypecode;
            }
            set
            {
                // Activitytypecode is separate from Typecode. Setting one does not set the other.
                if (_Activitytypecode != value)
                {
                    OnActivitytypecodeChanging(value);
                    ReportPropertyChanging("Activitytypecode");
                    _Activitytypecode = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Activitytypecode");
                    OnActivitytypecodeChanged();
                }
            }
        }
        private global::System.String _Activitytypecode;
        partial void OnActivitytypecodeChanging(global::System.String value);
        partial void OnActivitytypecodeChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        public global::System.Nullable<global::System.Boolean> Isregularactivity
        {
            get
            {
                return _Isregularactivity;
            }
            set
            {
                global::System.Nullable<global::System.Boolean> _isregularactivity = this.Isregularactivity;
                global::System.Nullable<global::System.Boolean> value_nullable = value;
                if (_isregularactivity.GetValueOrDefault() != value_nullable.GetValueOrDefault() || (_isregularactivity.HasValue != value_nullable.HasValue))
                {
                    OnIsregularactivityChanging(value);
                    ReportPropertyChanging("Isregularactivity");
                    _Isregularactivity = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Isregularactivity");
                    OnIsregularactivityChanged();
                }
            }
        }
        /// <summary>
        /// The field starts false. As with the other flags, the initializer bypasses the setter, so
        /// nothing is reported for it.
        /// </summary>
        private global::System.Nullable<global::System.Boolean> _Isregularactivity = false;
        partial void OnIsregularactivityChanging(global::System.Nullable<global::System.Boolean> value);
        partial void OnIsregularactivityChanged();
    
        /// <summary>
        /// <para xml:space="preserve">Shows the unique identifier of the team that owns the record.</para>
        /// <para xml:space="preserve">Maps to the owningteam attribute of the vDCrmOffline_CampaignActivity view in Microsoft Dynamics CRM.</para>
        /// <para xml:space="preserve">Type = Lookup, IsValidForRead = True, IsValidForCreate = False, IsValidForUpdate = False, IsValidForAdvancedFind = False, MaxLength = , Format = ,</para>
        /// <para xml:space="preserve">RequiredLevel = None,  MinValue = , MaxValue = , DefaultValue = , Targets = team</para>
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        public global::System.Nullable<global::System.Guid> Owningteam
        {
            get
            {
                return _Owningteam;
            }
            set
            {
                global::System.Nullable<global::System.Guid> _owningteam = this.Owningteam;
                global::System.Nullable<global::System.Guid> value_nullable = value;
                // Owningteam changes independently of Ownerid and Owninguser.
                if (_owningteam.HasValue != value_nullable.HasValue || (_owningteam.HasValue && value_nullable.HasValue && _owningteam.GetValueOrDefault() != value_nullable.GetValueOrDefault()))
                {
                    OnOwningteamChanging(value);
                    ReportPropertyChanging("Owningteam");
                    _Owningteam = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Owningteam");
                    OnOwningteamChanged();
                }
            }
        }
        private global::System.Nullable<global::System.Guid> _Owningteam;
        partial void OnOwningteamChanging(global::System.Nullable<global::System.Guid> value);
        partial void OnOwningteamChanged();
    
        /// <summary>
        /// <para xml:space="preserve">Unique identifier of the data process.</para>
        /// <para xml:space="preserve">Maps to the processid attribute of the vDCrmOffline_CampaignActivity view in Microsoft Dynamics CRM.</para>
        /// <para xml:space="preserve">Type = Uniqueidentifier, IsValidForRead = True, IsValidForCreate = True, IsValidForUpdate = True, IsValidForAdvancedFind = False, MaxLength = , Format = ,</para>
        /// <para xml:space="preserve">RequiredLevel = None,  MinValue = , MaxValue = , DefaultValue = </para>
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Guid> Processid
        {
            get
            {
                return _Processid;
            }
            set
            {
                global::System.Nullable<global::System.Guid> _processid = this.Processid;
                global::System.Nullable<global::System.Guid> value_nullable = value;
                // Processid and Stageid have separate setters. Nothing here requires one when the
                // other is set.
                if (_processid.HasValue != value_nullable.HasValue || (_processid.HasValue && value_nullable.HasValue && _processid.GetValueOrDefault() != value_nullable.GetValueOrDefault()))
                {
                    OnProcessidChanging(value);
                    ReportPropertyChanging("Processid");
                    _Processid = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Processid");
                    OnProcessidChanged();
                }
            }
        }
        private global::System.Nullable<global::System.Guid> _Processid;
        partial void OnProcessidChanging(global::System.Nullable<global::System.Guid> value);
        partial void OnProcessidChanged();
    
        /// <summary>
        /// <para xml:space="preserve">Unique identifier of the data stage.</para>
        /// <para xml:space="preserve">Maps to the stageid attribute of the vDCrmOffline_CampaignActivity view in Microsoft Dynamics CRM.</para>
        /// <para xml:space="preserve">Type = Uniqueidentifier, IsValidForRead = True, IsValidForCreate = True, IsValidForUpdate = True, IsValidForAdvancedFind = False, MaxLength = , Format = ,</para>
        /// <para xml:space="preserve">RequiredLevel = None,  MinValue = , MaxValue = , DefaultValue = </para>
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Guid> Stageid
        {
            get
            {
                return _Stageid;
            }
            set
            {
                global::System.Nullable<global::System.Guid> _stageid = this.Stageid;
                global::System.Nullable<global::System.Guid> value_nullable = value;
                if (_stageid.HasValue != value_nullable.HasValue || (_stageid.HasValue && value_nullable.HasValue && _stageid.GetValueOrDefault() != value_nullable.GetValueOrDefault()))
                {
                    OnStageidChanging(value);
                    ReportPropertyChanging("Stageid");
                    _Stageid = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Stageid");
                    OnStageidChanged();
                }
            }
        }
        private global::System.Nullable<global::System.Guid> _Stageid;
        partial void OnStageidChanging(global::System.Nullable<global::System.Guid> value);
        partial void OnStageidChanged();
    
        /// <summary>
        /// <para xml:space="preserve">For internal use only.</para>
        /// <para xml:space="preserve">Maps to the traversedpath attribute of the vDCrmOffline_CampaignActivity view in Microsoft Dynamics CRM.</para>
        /// <para xml:space="preserve">Type = String, IsValidForRead = True, IsValidForCreate = True, IsValidForUpdate = True, IsValidForAdvancedFind = True, MaxLength = 1250, Format = Text,</para>
        /// <para xml:space="preserve">RequiredLevel = None,  MinValue = , MaxValue = , DefaultValue = </para>
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Traversedpath
        {
            get
            {
                return _Traversedpath;
            }
            set
            {
                // The 1250-character MaxLength in the summary is not checked here. Null clears the
                // value.
                if (_Traversedpath != value)
                {
                    OnTraversedpathChanging(value);
                    ReportPropertyChanging("Traversedpath");
                    _Traversedpath = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Traversedpath");
                    OnTraversedpathChanged();
                }
            }
        }
        private global::System.String _Traversedpath;
        partial void OnTraversedpathChanging(global::System.String value);
        partial void OnTraversedpathChanged();
        #endregion
    
        #region Navigation Properties
    
        /// <summary>
        /// Parent Campaign of this Campaignactivity
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("DemoCenter.Entity", "FK_campaignactivity_regardingobjectid_campaign_campaignid_Campaign_C" +
            "ampaignActivities", "Campaign")]
        public DemoCenter.Entity.Campaign Campaign
        {
            // Campaign carries XmlIgnore and SoapIgnore, so XML and SOAP serialization leave the
            // parent out. DataContract serialization still includes it through DataMember.
            // IsReference = true on the class makes the DataContract serializer write each object
            // once and refer back to it afterwards, so a graph that points back to this activity
            // does not loop.
            get
            {
                // The relationship name is split across two string literals, and the split falls
                // at a different place in each of the four copies in this class ("_Campaign_C" +
                // "ampaignActivities" here and "_Campaign_CampaignA" + "ctivities" in this
                // getter). The compiler joins each pair into the same constant, so all four name
                // one relationship. A rename must change every copy and still match the
                // association in the EDM model, or GetRelatedReference fails at run time.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DemoCenter.Entity.Campaign>("DemoCenter.Entity.FK_campaignactivity_regardingobjectid_campaign_campaignid_Campaign_CampaignA" +
                        "ctivities", "Campaign").Value;
            }
            // This assigns through the same EntityReference as the getter. Assigning null removes
            // the link to the parent Campaign. Assigning a Campaign replaces whatever parent was
            // linked before.
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DemoCenter.Entity.Campaign>("DemoCenter.Entity.FK_campaignactivity_regardingobjectid_campaign_campaignid_Campaign_C" +
                            "ampaignActivities", "Campaign").Value = value;
            }
        }
        /// <summary>
        /// Parent Campaign of this Campaignactivity
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Data.Objects.DataClasses.EntityReference<DemoCenter.Entity.Campaign> CampaignReference
        {
            // This returns the EntityReference held by the RelationshipManager itself. Load, Value
            // and EntityKey on it act on the same relationship that the Campaign property reads
            // and writes.
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DemoCenter.Entity.Campaign>("DemoCenter.Entity.FK_campaignactivity_regardingobjectid_campaign_campaignid_Campaign_C" +
                        "ampaignActivities", "Campaign");
            }
            // BrowsableAttribute(false) keeps this member out of designers and property grids.
            // DataMember still serializes it, so it has to stay assignable for deserialization.
            set
            {
                // A non-null value goes to InitializeRelatedReference, which installs that
                // EntityReference object as this entity's end of the relationship. This is the
                // path a deserializer takes when it restores CampaignReference. A null value does
                // not remove the reference object. It clears the Value of the existing reference,
                // so the getter above still returns a usable EntityReference afterwards.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<DemoCenter.Entity.Campaign>("DemoCenter.Entity.FK_campaignactivity_regardingobjectid_campaign_campaignid_Campaign_C" +
                            "ampaignActivities", "Campaign", value);
                }
                else
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DemoCenter.Entity.Campaign>("DemoCenter.Entity.FK_campaignactivity_regardingobjectid_campaign_campaignid_Campaign_C" +
                            "ampaignActivities", "Campaign").Value = null;
                }
            }
        }
        #endregion
    }
    #endregion
}
