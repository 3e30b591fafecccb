/*
 * Holds one campaign record as an Entity Framework EntityObject: a factory fills the seven
 * non-nullable scalar properties, each scalar property wraps a private backing field, and a
 * navigation property exposes the related Campaignactivity rows. Every scalar setter runs the same
 * steps: compare the incoming value with the field, and only when they differ call
 * ReportPropertyChanging, store the value through StructuralObject.SetValidValue, then call
 * ReportPropertyChanged. The related collection has no field of its own; it is read from and
 * registered with the RelationshipManager held by the base class. The class attributes map it to
 * the DemoCenter.Entity model type and allow data contract serialization with object references
 * preserved.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Data.Objects;
using System.Data.Objects.DataClasses;

namespace DemoCenter.Entity
{
    #region Entities

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    [EdmEntityType(NamespaceName="DemoCenter.Entity", Name="Campaign")]
    public class Campaign : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new Campaign object.
        /// </summary>
        /// <param name="typecode">Initial value of the Typecode property.</param>
        /// <param name="ownerid">Initial value of the Ownerid property.</param>
        /// <param name="owneridtype">Initial value of the Owneridtype property.</param>
        /// <param name="campaignid">Initial value of the Campaignid property.</param>
        /// <param name="statecode">Initial value of the Statecode property.</param>
        /// <param name="name">Initial value of the Name property.</param>
        /// <param name="transactioncurrencyid">Initial value of the Transactioncurrencyid property.</param>
        public static Campaign CreateCampaign(string typecode, global::System.Guid ownerid, string owneridtype, global::System.Guid campaignid, string statecode, string name, global::System.Guid transactioncurrencyid)
        {
            // The constructor leaves every backing field at its default: strings null, Guids
            // Guid.Empty, nullables null, except Istemplate, whose initializer sets false. The
            // factory then fills only the seven properties the model marks IsNullable=false, and
            // every other property keeps that default until a caller sets it.
            Campaign campaign = new Campaign();
            // Values go through the public setters, so the comparison guard applies here too. A
            // new object's _Typecode is null, so passing null leaves the field null without ever
            // reaching SetValidValue, and this call raises no error.
            campaign.Typecode = typecode;
            // Guid is a value type, so an empty argument cannot be null. Passing Guid.Empty equals
            // the field's default, so the setter does nothing and Ownerid stays Guid.Empty with no
            // change report.
            campaign.Ownerid = ownerid;
            campaign.Owneridtype = owneridtype;
            // Campaignid is the entity key, so the value given here is what a context will use to
            // identify this object once it is added or attached. Passing Guid.Empty leaves the key
            // at its default with no change report.
            campaign.Campaignid = campaignid;
            campaign.Statecode = statecode;
            campaign.Name = name;
            // With this assignment all seven non-nullable members are filled in the order the
            // parameters arrive; the order has no effect, because no setter reads another
            // property.
            campaign.Transactioncurrencyid = transactioncurrencyid;
            // The returned object is not attached to any context; the change reports raised while
            // it was filled have no tracker to record them, and it reaches a context only when a
            // caller adds or attaches it.
            return campaign;
        }

        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(IsNullable=false)]
        [DataMemberAttribute()]
        public string Typecode
        {
            // Returns the backing field as stored, with no lazy loading and no call into the
            // change tracker, so a read never changes entity state.
            get
            {
                return _Typecode;
            }
            set
            {
                // String inequality compares values ordinally, so "Active" and "active" count as
                // different and are reported, while assigning the same text again skips the whole
                // block, and an unchanged entity is not marked modified.
                if (_Typecode != value)
                {
                    // The changing report must precede the write: while the entity is tracked, the
                    // change tracker is told the property is about to change while the field still
                    // holds the current value.
                    ReportPropertyChanging("Typecode");
                    // With isNullable false, SetValidValue rejects a null string by throwing
                    // before the field is written. The changing report has already gone out, but
                    // the old value stays in place.
                    _Typecode = StructuralObject.SetValidValue(value, false);
                    // The changed report follows the write, so the tracker and PropertyChanged
                    // listeners see the new value; for a tracked entity this is what marks
                    // Typecode as modified.
                    ReportPropertyChanged("Typecode");
                }
            }
        }
        /// <summary>
        /// Only the Typecode property writes this field after construction; it starts null until
        /// the factory or a caller assigns a non-null value.
        /// </summary>
        private string _Typecode;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty()]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> Proposedend
        {
            get
            {
                return _Proposedend;
            }
            set
            {
                // Nullable comparison is lifted: null against null is equal, so no report; null
                // against any date counts as different. Setting a proposed end first to a date and
                // then back to null reports twice.
                if (_Proposedend != value)
                {
                    ReportPropertyChanging("Proposedend");
                    // For a nullable DateTime, SetValidValue takes no nullability flag and stores
                    // the value it is given; the Kind of the date is not converted here.
                    _Proposedend = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Proposedend");
                }
            }
        }
        private global::System.Nullable<global::System.DateTime> _Proposedend;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty()]
        [DataMemberAttribute()]
        public global::System.Nullable<decimal> Budgetedcost
        {
            get
            {
                return _Budgetedcost;
            }
            set
            {
                // Decimal equality ignores trailing zeros, so replacing 100.00m with 100.0m counts
                // as equal and is not reported, and the stored value keeps its old scale. Going
                // from null to 0m is a change and is reported.
                if (_Budgetedcost != value)
                {
                    ReportPropertyChanging("Budgetedcost");
                    // Any decimal, including a negative one, is stored as given; the setter does
                    // no range or sign check on the amount.
                    _Budgetedcost = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Budgetedcost");
                }
            }
        }
        private global::System.Nullable<decimal> _Budgetedcost;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty()]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> Createdon
        {
            get
            {
                return _Createdon;
            }
            set
            {
                if (_Createdon != value)
                {
                    ReportPropertyChanging("Createdon");
                    // No member of this class assigns Createdon except this setter, so the value
                    // is whatever a caller or the materializer supplies.
                    _Createdon = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Createdon");
                }
            }
        }
        private global::System.Nullable<global::System.DateTime> _Createdon;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty()]
        [DataMemberAttribute()]
        public string Promotioncodename
        {
            get
            {
                return _Promotioncodename;
            }
            set
            {
                if (_Promotioncodename != value)
                {
                    ReportPropertyChanging("Promotioncodename");
                    // The second argument true allows null, so clearing Promotioncodename to null
                    // is stored and reported like any other change.
                    _Promotioncodename = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Promotioncodename");
                }
            }
        }
        private string _Promotioncodename;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty()]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> Modifiedon
        {
            get
            {
                return _Modifiedon;
            }
            set
            {
                if (_Modifiedon != value)
                {
                    ReportPropertyChanging("Modifiedon");
                    _Modifiedon = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Modifiedon");
                }
            }
        }
        private global::System.Nullable<global::System.DateTime> _Modifiedon;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Guid Ownerid
        {
            get
            {
                return _Ownerid;
            }
            set
            {
                // Guid inequality compares all sixteen bytes, so only a different identifier is
                // reported; assigning the same Guid from another instance is treated as no change.
                if (_Ownerid != value)
                {
                    ReportPropertyChanging("Ownerid");
                    // Unlike the nullable Guid properties, this one always holds a value, so it is
                    // never null; the only "unset" state is Guid.Empty.
                    _Ownerid = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Ownerid");
                }
            }
        }
        private global::System.Guid _Ownerid;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(IsNullable=false)]
        [DataMemberAttribute()]
        public string Owneridtype
        {
            get
            {
                return _Owneridtype;
            }
            set
            {
                if (_Owneridtype != value)
                {
                    ReportPropertyChanging("Owneridtype");
                    // Like Typecode, Owneridtype is non-nullable, so this call refuses null; an
                    // empty string is not null and passes the flag as given.
                    _Owneridtype = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Owneridtype");
                }
            }
        }
        private string _Owneridtype;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty()]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.Guid> Pricelistid
        {
            get
            {
                return _Pricelistid;
            }
            set
            {
                // Pricelistid may be cleared: a field holding a Guid differs from a null value, so
                // setting null is stored and reported, and a later read returns null.
                if (_Pricelistid != value)
                {
                    ReportPropertyChanging("Pricelistid");
                    _Pricelistid = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Pricelistid");
                }
            }
        }
        private global::System.Nullable<global::System.Guid> _Pricelistid;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty()]
        [DataMemberAttribute()]
        public string Statuscode
        {
            get
            {
                return _Statuscode;
            }
            set
            {
                if (_Statuscode != value)
                {
                    ReportPropertyChanging("Statuscode");
                    // Statuscode passes true here and accepts null, whereas Statecode below passes
                    // false; a caller can clear one but not the other.
                    _Statuscode = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Statuscode");
                }
            }
        }
        private string _Statuscode;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty()]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.Guid> Createdby
        {
            get
            {
                return _Createdby;
            }
            set
            {
                if (_Createdby != value)
                {
                    ReportPropertyChanging("Createdby");
                    _Createdby = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Createdby");
                }
            }
        }
        private global::System.Nullable<global::System.Guid> _Createdby;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty()]
        [DataMemberAttribute()]
        public global::System.Nullable<bool> Istemplate
        {
            get
            {
                return _Istemplate;
            }
            set
            {
                // The nullable bool has three states, so null and false count as different. On a
                // new object the field already holds false, so assigning false is not reported
                // while assigning null is.
                if (_Istemplate != value)
                {
                    ReportPropertyChanging("Istemplate");
                    _Istemplate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Istemplate");
                }
            }
        }
        /// <summary>
        /// Starts at false rather than null. The initializer writes the field directly during
        /// construction, so this default is never reported as a change.
        /// </summary>
        private global::System.Nullable<bool> _Istemplate = ((global::System.Nullable<bool>)(new global::System.Nullable<bool>(false)));
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Guid Campaignid
        {
            get
            {
                return _Campaignid;
            }
            set
            {
                // This guard runs on the key as on any other property; assigning the current key
                // again does nothing.
                if (_Campaignid != value)
                {
                    // Because Campaignid is the entity key, reporting a change on it tells the
                    // tracker the object's identity is changing; change it only on an object that
                    // is not yet tracked.
                    ReportPropertyChanging("Campaignid");
                    _Campaignid = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Campaignid");
                }
            }
        }
        /// <summary>
        /// Holds the entity key; it starts as Guid.Empty and only this property writes it, directly
        /// or through the factory.
        /// </summary>
        private global::System.Guid _Campaignid;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty()]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> Actualstart
        {
            get
            {
                return _Actualstart;
            }
            set
            {
                if (_Actualstart != value)
                {
                    ReportPropertyChanging("Actualstart");
                    // Nothing here ties Actualstart to Actualend or to the proposed dates; each is
                    // stored and reported on its own, so an end before a start is accepted.
                    _Actualstart = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Actualstart");
                }
            }
        }
        private global::System.Nullable<global::System.DateTime> _Actualstart;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty()]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.Guid> Owningbusinessunit
        {
            get
            {
                return _Owningbusinessunit;
            }
            set
            {
                if (_Owningbusinessunit != value)
                {
                    ReportPropertyChanging("Owningbusinessunit");
                    _Owningbusinessunit = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Owningbusinessunit");
                }
            }
        }
        private global::System.Nullable<global::System.Guid> _Owningbusinessunit;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty()]
        [DataMemberAttribute()]
        public global::System.Nullable<decimal> Totalactualcost
        {
            get
            {
                return _Totalactualcost;
            }
            set
            {
                if (_Totalactualcost != value)
                {
                    ReportPropertyChanging("Totalactualcost");
                    // Totalactualcost is a plain stored value, not computed from Othercost or the
                    // activity totals; the class never adds them up.
                    _Totalactualcost = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Totalactualcost");
                }
            }
        }
        private global::System.Nullable<decimal> _Totalactualcost;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty()]
        [DataMemberAttribute()]
        public string Message
        {
            get
            {
                return _Message;
            }
            set
            {
                if (_Message != value)
                {
                    ReportPropertyChanging("Message");
                    // Message accepts null and strings of any length here; SetValidValue with true
                    // performs no length check.
                    _Message = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Message");
                }
            }
        }
        private string _Message;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty()]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.Guid> Modifiedby
        {
            get
            {
                return _Modifiedby;
            }
            set
            {
                if (_Modifiedby != value)
                {
                    ReportPropertyChanging("Modifiedby");
                    _Modifiedby = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Modifiedby");
                }
            }
        }
        private global::System.Nullable<global::System.Guid> _Modifiedby;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty()]
        [DataMemberAttribute()]
        public global::System.Nullable<decimal> Expectedrevenue
        {
            get
            {
                return _Expectedrevenue;
            }
            set
            {
                if (_Expectedrevenue != value)
                {
                    ReportPropertyChanging("Expectedrevenue");
                    _Expectedrevenue = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Expectedrevenue");
                }
            }
        }
        private global::System.Nullable<decimal> _Expectedrevenue;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty()]
        [DataMemberAttribute()]
        public global::System.Nullable<long> Versionnumber
        {
            get
            {
                return _Versionnumber;
            }
            set
            {
                // Versionnumber is handled like any other scalar; no member of this class
                // increments or reads it, so any value set by a caller is stored and reported.
                if (_Versionnumber != value)
                {
                    ReportPropertyChanging("Versionnumber");
                    _Versionnumber = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Versionnumber");
                }
            }
        }
        private global::System.Nullable<long> _Versionnumber;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty()]
        [DataMemberAttribute()]
        public string Codename
        {
            get
            {
                return _Codename;
            }
            set
            {
                if (_Codename != value)
                {
                    ReportPropertyChanging("Codename");
                    _Codename = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Codename");
                }
            }
        }
        private string _Codename;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty()]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> Proposedstart
        {
            get
            {
                return _Proposedstart;
            }
            set
            {
                if (_Proposedstart != value)
                {
                    ReportPropertyChanging("Proposedstart");
                    _Proposedstart = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Proposedstart");
                }
            }
        }
        private global::System.Nullable<global::System.DateTime> _Proposedstart;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty()]
        [DataMemberAttribute()]
        public string Objective
        {
            get
            {
                return _Objective;
            }
            set
            {
                if (_Objective != value)
                {
                    ReportPropertyChanging("Objective");
                    // Objective accepts null, so clearing it is reported like any other edit.
                    _Objective = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Objective");
                }
            }
        }
        private string _Objective;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty()]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> Actualend
        {
            get
            {
                return _Actualend;
            }
            set
            {
                if (_Actualend != value)
                {
                    ReportPropertyChanging("Actualend");
                    _Actualend = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Actualend");
                }
            }
        }
        private global::System.Nullable<global::System.DateTime> _Actualend;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(IsNullable=false)]
        [DataMemberAttribute()]
        public string Statecode
        {
            get
            {
                return _Statecode;
            }
            set
            {
                if (_Statecode != value)
                {
                    ReportPropertyChanging("Statecode");
                    // Statecode is the third non-nullable string; as with Typecode and Name, a
                    // null assignment throws here once the field holds a value.
                    _Statecode = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Statecode");
                }
            }
        }
        private string _Statecode;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty()]
        [DataMemberAttribute()]
        public global::System.Nullable<decimal> Othercost
        {
            get
            {
                return _Othercost;
            }
            set
            {
                if (_Othercost != value)
                {
                    ReportPropertyChanging("Othercost");
                    _Othercost = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Othercost");
                }
            }
        }
        private global::System.Nullable<decimal> _Othercost;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty()]
        [DataMemberAttribute()]
        public string Description
        {
            get
            {
                return _Description;
            }
            set
            {
                if (_Description != value)
                {
                    ReportPropertyChanging("Description");
                    _Description = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Description");
                }
            }
        }
        private string _Description;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty()]
        [DataMemberAttribute()]
        public global::System.Nullable<decimal> Totalcampaignactivityactualcost
        {
            get
            {
                return _Totalcampaignactivityactualcost;
            }
            set
            {
                if (_Totalcampaignactivityactualcost != value)
                {
                    ReportPropertyChanging("Totalcampaignactivityactualcost");
                    _Totalcampaignactivityactualcost = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Totalcampaignactivityactualcost");
                }
            }
        }
        private global::System.Nullable<decimal> _Totalcampaignactivityactualcost;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty()]
        [DataMemberAttribute()]
        public global::System.Nullable<int> Expectedresponse
        {
            get
            {
                return _Expectedresponse;
            }
            set
            {
                if (_Expectedresponse != value)
                {
                    ReportPropertyChanging("Expectedresponse");
                    // A nullable int treats 0 and null as different, so setting Expectedresponse
                    // from null to 0 is reported.
                    _Expectedresponse = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Expectedresponse");
                }
            }
        }
        private global::System.Nullable<int> _Expectedresponse;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(IsNullable=false)]
        [DataMemberAttribute()]
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                if (_Name != value)
                {
                    ReportPropertyChanging("Name");
                    // Name is non-nullable: a null assignment is rejected after the changing
                    // report has been raised, and the old name stays.
                    _Name = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Name");
                }
            }
        }
        private string _Name;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty()]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.Guid> Owninguser
        {
            get
            {
                return _Owninguser;
            }
            set
            {
                if (_Owninguser != value)
                {
                    ReportPropertyChanging("Owninguser");
                    _Owninguser = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Owninguser");
                }
            }
        }
        private global::System.Nullable<global::System.Guid> _Owninguser;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty()]
        [DataMemberAttribute()]
        public global::System.Nullable<decimal> Exchangerate
        {
            get
            {
                return _Exchangerate;
            }
            set
            {
                if (_Exchangerate != value)
                {
                    ReportPropertyChanging("Exchangerate");
                    // Setting Exchangerate does not recompute any Base amount; the class keeps
                    // each currency value separately.
                    _Exchangerate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Exchangerate");
                }
            }
        }
        private global::System.Nullable<decimal> _Exchangerate;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty()]
        [DataMemberAttribute()]
        public global::System.Nullable<int> Timezoneruleversionnumber
        {
            get
            {
                return _Timezoneruleversionnumber;
            }
            set
            {
                if (_Timezoneruleversionnumber != value)
                {
                    ReportPropertyChanging("Timezoneruleversionnumber");
                    _Timezoneruleversionnumber = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Timezoneruleversionnumber");
                }
            }
        }
        private global::System.Nullable<int> _Timezoneruleversionnumber;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Guid Transactioncurrencyid
        {
            get
            {
                return _Transactioncurrencyid;
            }
            set
            {
                if (_Transactioncurrencyid != value)
                {
                    ReportPropertyChanging("Transactioncurrencyid");
                    // As a non-nullable Guid, the currency reference cannot be cleared; the
                    // closest value is Guid.Empty, which is stored and reported like any other
                    // change.
                    _Transactioncurrencyid = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Transactioncurrencyid");
                }
            }
        }
        private global::System.Guid _Transactioncurrencyid;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty()]
        [DataMemberAttribute()]
        public global::System.Nullable<int> Importsequencenumber
        {
            get
            {
                return _Importsequencenumber;
            }
            set
            {
                if (_Importsequencenumber != value)
                {
                    ReportPropertyChanging("Importsequencenumber");
                    _Importsequencenumber = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Importsequencenumber");
                }
            }
        }
        private global::System.Nullable<int> _Importsequencenumber;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty()]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> Overriddencreatedon
        {
            get
            {
                return _Overriddencreatedon;
            }
            set
            {
                if (_Overriddencreatedon != value)
                {
                    ReportPropertyChanging("Overriddencreatedon");
                    _Overriddencreatedon = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Overriddencreatedon");
                }
            }
        }
        private global::System.Nullable<global::System.DateTime> _Overriddencreatedon;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty()]
        [DataMemberAttribute()]
        public global::System.Nullable<int> Utcconversiontimezonecode
        {
            get
            {
                return _Utcconversiontimezonecode;
            }
            set
            {
                if (_Utcconversiontimezonecode != value)
                {
                    ReportPropertyChanging("Utcconversiontimezonecode");
                    _Utcconversiontimezonecode = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Utcconversiontimezonecode");
                }
            }
        }
        private global::System.Nullable<int> _Utcconversiontimezonecode;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty()]
        [DataMemberAttribute()]
        public global::System.Nullable<decimal> TotalcampaignactivityactualcostBase
        {
            get
            {
                return _TotalcampaignactivityactualcostBase;
            }
            set
            {
                // This Base amount is stored on its own, with no link in code to
                // Totalcampaignactivityactualcost or Exchangerate. With Exchangerate at 2 and the
                // total at 50, the Base value stays whatever was last assigned.
                if (_TotalcampaignactivityactualcostBase != value)
                {
                    ReportPropertyChanging("TotalcampaignactivityactualcostBase");
                    _TotalcampaignactivityactualcostBase = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("TotalcampaignactivityactualcostBase");
                }
            }
        }
        private global::System.Nullable<decimal> _TotalcampaignactivityactualcostBase;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty()]
        [DataMemberAttribute()]
        public global::System.Nullable<decimal> BudgetedcostBase
        {
            get
            {
                return _BudgetedcostBase;
            }
            set
            {
                if (_BudgetedcostBase != value)
                {
                    ReportPropertyChanging("BudgetedcostBase");
                    // BudgetedcostBase is not derived from Budgetedcost; changing one leaves the
                    // other untouched, and each has its own change report.
                    _BudgetedcostBase = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("BudgetedcostBase");
                }
            }
        }
        private global::System.Nullable<decimal> _BudgetedcostBase;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty()]
        [DataMemberAttribute()]
        public global::System.Nullable<decimal> ExpectedrevenueBase
        {
            get
            {
                return _ExpectedrevenueBase;
            }
            set
            {
                if (_ExpectedrevenueBase != value)
                {
                    ReportPropertyChanging("ExpectedrevenueBase");
                    _ExpectedrevenueBase = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ExpectedrevenueBase");
                }
            }
        }
        private global::System.Nullable<decimal> _ExpectedrevenueBase;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty()]
        [DataMemberAttribute()]
        public global::System.Nullable<decimal> OthercostBase
        {
            get
            {
                return _OthercostBase;
            }
            set
            {
                if (_OthercostBase != value)
                {
                    ReportPropertyChanging("OthercostBase");
                    _OthercostBase = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("OthercostBase");
                }
            }
        }
        private global::System.Nullable<decimal> _OthercostBase;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty()]
        [DataMemberAttribute()]
        public global::System.Nullable<decimal> TotalactualcostBase
        {
            get
            {
                return _TotalactualcostBase;
            }
            set
            {
                if (_TotalactualcostBase != value)
                {
                    ReportPropertyChanging("TotalactualcostBase");
                    // Same as the other Base amounts: the stored value changes only through this
                    // setter.
                    _TotalactualcostBase = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("TotalactualcostBase");
                }
            }
        }
        private global::System.Nullable<decimal> _TotalactualcostBase;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty()]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.Guid> Createdonbehalfby
        {
            get
            {
                return _Createdonbehalfby;
            }
            set
            {
                if (_Createdonbehalfby != value)
                {
                    ReportPropertyChanging("Createdonbehalfby");
                    _Createdonbehalfby = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Createdonbehalfby");
                }
            }
        }
        private global::System.Nullable<global::System.Guid> _Createdonbehalfby;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty()]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.Guid> Modifiedonbehalfby
        {
            get
            {
                return _Modifiedonbehalfby;
            }
            set
            {
                if (_Modifiedonbehalfby != value)
                {
                    ReportPropertyChanging("Modifiedonbehalfby");
                    _Modifiedonbehalfby = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Modifiedonbehalfby");
                }
            }
        }
        private global::System.Nullable<global::System.Guid> _Modifiedonbehalfby;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty()]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.Guid> Owningteam
        {
            get
            {
                return _Owningteam;
            }
            set
            {
                if (_Owningteam != value)
                {
                    ReportPropertyChanging("Owningteam");
                    _Owningteam = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Owningteam");
                }
            }
        }
        private global::System.Nullable<global::System.Guid> _Owningteam;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty()]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.Guid> Processid
        {
            get
            {
                return _Processid;
            }
            set
            {
                if (_Processid != value)
                {
                    ReportPropertyChanging("Processid");
                    // Processid and Stageid are independent nullable Guids; setting one does not
                    // check or clear the other.
                    _Processid = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Processid");
                }
            }
        }
        private global::System.Nullable<global::System.Guid> _Processid;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty()]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.Guid> Stageid
        {
            get
            {
                return _Stageid;
            }
            set
            {
                if (_Stageid != value)
                {
                    ReportPropertyChanging("Stageid");
                    _Stageid = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Stageid");
                }
            }
        }
        private global::System.Nullable<global::System.Guid> _Stageid;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty()]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.Guid> Entityimageid
        {
            get
            {
                return _Entityimageid;
            }
            set
            {
                if (_Entityimageid != value)
                {
                    ReportPropertyChanging("Entityimageid");
                    _Entityimageid = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Entityimageid");
                }
            }
        }
        private global::System.Nullable<global::System.Guid> _Entityimageid;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty()]
        [DataMemberAttribute()]
        public string Traversedpath
        {
            get
            {
                return _Traversedpath;
            }
            set
            {
                if (_Traversedpath != value)
                {
                    ReportPropertyChanging("Traversedpath");
                    // Traversedpath accepts null and is stored as given; the setter does not parse
                    // or validate its content.
                    _Traversedpath = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Traversedpath");
                }
            }
        }
        /// <summary>
        /// Last scalar backing field; it starts null and only the Traversedpath property writes it.
        /// </summary>
        private string _Traversedpath;

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationProperty("DemoCenter.Entity", "FK_campaignactivity_regardingobjectid_campaign_campaignid_Campaign_CampaignActivities", "Campaignactivities")]
        public EntityCollection<Campaignactivity> Campaignactivities
        {
            get
            {
                // No field caches the collection. Each read asks the RelationshipManager for the
                // collection registered under this relationship name and role, so reads on the
                // same object return the collection the manager holds. Both strings must match the
                // model's association and end names exactly.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Campaignactivity>("DemoCenter.Entity.FK_campaignactivity_regardingobjectid_campaign_campaignid_Campaign_CampaignActivities", "Campaignactivities");
            }
            set
            {
                // A null assignment is ignored, so it neither clears nor detaches the related
                // activities. A non-null collection is handed to InitializeRelatedCollection,
                // which lets a deserializer restore the activities received with the campaign.
                // XmlIgnore and SoapIgnore keep the property out of XML and SOAP output, while
                // DataMember keeps it in data contract output, and IsReference on the class lets
                // the campaign and its activities refer to each other without repeating objects.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Campaignactivity>("DemoCenter.Entity.FK_campaignactivity_regardingobjectid_campaign_campaignid_Campaign_CampaignActivities", "Campaignactivities", value);
                }
            }
        }

        #endregion
    }

    #endregion
    
}
