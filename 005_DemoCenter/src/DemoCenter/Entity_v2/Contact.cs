/*
 * Represents one contact row of the DemoCenter.Entity_v2 entity model as an Entity Framework
 * EntityObject, with one scalar property per column and one navigation property to a related
 * Account. Every scalar setter runs the same sequence: it returns early if the new value equals
 * the stored one, then calls the OnXChanging partial hook, ReportPropertyChanging,
 * StructuralObject.SetValidValue, ReportPropertyChanged and finally the OnXChanged hook. Wrapping
 * the field write in that pair of reports is what lets an attached context record the old value
 * and mark the entity Modified. CreateContact fills the two members the model declares
 * non-nullable, Id and LastName. The navigation members hold no field of their own and read and
 * write through the RelationshipManager instead.
 */
using System;
using System.ComponentModel;
using System.Data.EntityClient;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Xml.Serialization;
using System.Runtime.Serialization;
namespace DemoCenter.Entity_v2
{
	#region Entities
	/// <summary>
	/// No Metadata Documentation available.
	/// </summary>
	[EdmEntityTypeAttribute(NamespaceName="DemoCenter.Entity_v2", Name="Contact")]
	[Serializable()]
	[DataContractAttribute(IsReference=true)]
	public partial class Contact : EntityObject
	{
		/// <summary>
		/// Builds a new Contact with only the key and the one required string set; every other
		/// member keeps its default, which is null for strings, arrays and nullable types. Both
		/// assignments go through the property setters, so the hooks and change reports run even
		/// though no context tracks the object yet. Example: CreateContact(42, "Smith") yields Id
		/// 42, LastName "Smith" and every other property null.
		/// </summary>
		public static Contact CreateContact(global::System.Int64 id, global::System.String lastName)
		{
			// The object starts detached with every field at its default, so the reports made by
			// the two setters below reach no context.
			Contact contact = new Contact();
			// With id 0 the setter sees no change from the default 0 and runs nothing, which still
			// leaves Id at 0. Any other value fires OnIdChanging, both reports and OnIdChanged.
			contact.Id = id;
			// The null check inside SetValidValue(value, false) only runs when the value differs
			// from the current one. A new object's _LastName is already null, so passing null here
			// skips the whole setter and leaves LastName null without an exception.
			contact.LastName = lastName;
			return contact;
		}
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
		[DataMemberAttribute()]
		public virtual global::System.Int64 Id
		{
			get
			{
				return _Id;
			}
			set
			{
				// Equal values return at once, so assigning the current Id raises no notifications
				// and never reaches the change tracker.
				if (_Id != value)
				{
					// The hook runs before anything is reported or stored. An implementation
					// elsewhere in the partial class can therefore throw to reject the value and
					// leave the entity untouched.
					OnIdChanging(value);
					// This call must come before the field write so an attached context can
					// capture the original value. Id is the entity key, and for an entity a
					// context tracks in any state other than Added, the tracker refuses a key
					// change at this point.
					ReportPropertyChanging("Id");
					// For a non-nullable long, SetValidValue has nothing to reject and passes the
					// value through.
					_Id = StructuralObject.SetValidValue(value);
					// Completes the change report begun before the write and raises
					// PropertyChanged with the name "Id". The string must match the mapped
					// property name exactly, because the tracker looks the member up by it.
					ReportPropertyChanged("Id");
					// Runs last, after the new value is stored and reported, so an implementation
					// sees the final state.
					OnIdChanged();
				}
			}
		}
		/// <summary>
		/// Backing store for the key; a new Contact holds 0 here until a value is assigned.
		/// </summary>
		private global::System.Int64 _Id;
		/// <summary>
		/// These partial declarations have no body. Unless another part of the partial class
		/// supplies one, each call to them in the setter does nothing.
		/// </summary>
		partial void OnIdChanging(global::System.Int64 value);
		partial void OnIdChanged();
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute()]
		[DataMemberAttribute()]
		public virtual Nullable<global::System.Int64> Owner
		{
			get
			{
				return _Owner;
			}
			set
			{
				// The comparison on long? is lifted: null against null counts as equal, while null
				// against 0 counts as a change. Clearing Owner from 0 to null is therefore
				// reported.
				if (_Owner != value)
				{
					OnOwnerChanging(value);
					ReportPropertyChanging("Owner");
					_Owner = StructuralObject.SetValidValue(value);
					// On a tracked entity in the Unchanged state, this report moves it to
					// Modified, which is what makes the next SaveChanges include the column.
					ReportPropertyChanged("Owner");
					OnOwnerChanged();
				}
			}
		}
		/// <summary>
		/// Holds the Owner value as a nullable long; nothing in this class keeps it in step with
		/// OwnerName.
		/// </summary>
		private Nullable<global::System.Int64> _Owner;
		partial void OnOwnerChanging(Nullable<global::System.Int64> value);
		partial void OnOwnerChanged();
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute()]
		[DataMemberAttribute()]
		public virtual global::System.String OwnerName
		{
			get
			{
				return _OwnerName;
			}
			set
			{
				// String != compares contents ordinally. Changing "abc" to "ABC", or null to "",
				// counts as a change and is reported, while re-assigning an equal string does
				// nothing.
				if (_OwnerName != value)
				{
					OnOwnerNameChanging(value);
					ReportPropertyChanging("OwnerName");
					// Passing true allows null. SetValidValue makes no length or format check on
					// the text.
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
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute()]
		[DataMemberAttribute()]
		public virtual global::System.String LeadSource
		{
			get
			{
				return _LeadSource;
			}
			set
			{
				if (_LeadSource != value)
				{
					OnLeadSourceChanging(value);
					ReportPropertyChanging("LeadSource");
					// Accepts null as well as any text. An empty string is stored as empty and is
					// not turned into null.
					_LeadSource = StructuralObject.SetValidValue(value, true);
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
		[EdmScalarPropertyAttribute()]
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
					OnFirstNameChanging(value);
					ReportPropertyChanging("FirstName");
					// FirstName and LastName are stored independently, and nothing here recomputes
					// FullName when either of them changes.
					_FirstName = StructuralObject.SetValidValue(value, true);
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
		[EdmScalarPropertyAttribute()]
		[DataMemberAttribute()]
		public virtual global::System.String Salutation
		{
			get
			{
				return _Salutation;
			}
			set
			{
				// Nullable text with the same skip-if-equal rule. An exception thrown from
				// OnSalutationChanging stops the assignment before either report runs.
				if (_Salutation != value)
				{
					OnSalutationChanging(value);
					ReportPropertyChanging("Salutation");
					_Salutation = StructuralObject.SetValidValue(value, true);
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
		[EdmScalarPropertyAttribute(IsNullable=false)]
		[DataMemberAttribute()]
		public virtual global::System.String LastName
		{
			get
			{
				return _LastName;
			}
			set
			{
				// Only a differing value reaches the null check below, so setting null on a
				// contact whose LastName is already null passes silently.
				if (_LastName != value)
				{
					OnLastNameChanging(value);
					ReportPropertyChanging("LastName");
					// Passing false makes SetValidValue reject null with a ConstraintException. By
					// that point OnLastNameChanging and ReportPropertyChanging have already run,
					// but the field write, ReportPropertyChanged and OnLastNameChanged are
					// skipped, so the old name stays.
					_LastName = StructuralObject.SetValidValue(value, false);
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
		[EdmScalarPropertyAttribute()]
		[DataMemberAttribute()]
		public virtual Nullable<global::System.Int64> Account
		{
			get
			{
				return _Account;
			}
			set
			{
				// This scalar is a separate member from the Account1 navigation property below.
				// Its setter changes only this value and leaves the relationship alone.
				if (_Account != value)
				{
					OnAccountChanging(value);
					ReportPropertyChanging("Account");
					_Account = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("Account");
					OnAccountChanged();
				}
			}
		}
		private Nullable<global::System.Int64> _Account;
		partial void OnAccountChanging(Nullable<global::System.Int64> value);
		partial void OnAccountChanged();
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute()]
		[DataMemberAttribute()]
		public virtual global::System.String AccountName
		{
			get
			{
				return _AccountName;
			}
			set
			{
				// Text kept alongside Account and Account1; none of the three setters updates the
				// other two.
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
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute()]
		[DataMemberAttribute()]
		public virtual global::System.String FullName
		{
			get
			{
				return _FullName;
			}
			set
			{
				// FullName is a stored value of its own. This setter does not derive it from
				// FirstName or LastName, and those setters never write it.
				if (_FullName != value)
				{
					OnFullNameChanging(value);
					ReportPropertyChanging("FullName");
					_FullName = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("FullName");
					OnFullNameChanged();
				}
			}
		}
		private global::System.String _FullName;
		partial void OnFullNameChanging(global::System.String value);
		partial void OnFullNameChanged();
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute()]
		[DataMemberAttribute()]
		public virtual Nullable<global::System.Int64> Vendor
		{
			get
			{
				return _Vendor;
			}
			set
			{
				// Same rule as Owner: null and 0 are distinct values, so switching between them
				// reports a change.
				if (_Vendor != value)
				{
					OnVendorChanging(value);
					ReportPropertyChanging("Vendor");
					_Vendor = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("Vendor");
					OnVendorChanged();
				}
			}
		}
		private Nullable<global::System.Int64> _Vendor;
		partial void OnVendorChanging(Nullable<global::System.Int64> value);
		partial void OnVendorChanged();
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute()]
		[DataMemberAttribute()]
		public virtual global::System.String VendorName
		{
			get
			{
				return _VendorName;
			}
			set
			{
				// VendorName is set independently of Vendor; assigning one leaves the other as it
				// was.
				if (_VendorName != value)
				{
					OnVendorNameChanging(value);
					ReportPropertyChanging("VendorName");
					_VendorName = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("VendorName");
					OnVendorNameChanged();
				}
			}
		}
		private global::System.String _VendorName;
		partial void OnVendorNameChanging(global::System.String value);
		partial void OnVendorNameChanged();
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute()]
		[DataMemberAttribute()]
		public virtual global::System.String Email
		{
			get
			{
				return _Email;
			}
			set
			{
				// No format check happens here. Any string, including one without an at sign, is
				// stored.
				if (_Email != value)
				{
					OnEmailChanging(value);
					ReportPropertyChanging("Email");
					_Email = StructuralObject.SetValidValue(value, true);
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
		[EdmScalarPropertyAttribute()]
		[DataMemberAttribute()]
		public virtual global::System.String Title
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
					_Title = StructuralObject.SetValidValue(value, true);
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
		[EdmScalarPropertyAttribute()]
		[DataMemberAttribute()]
		public virtual global::System.String Phone
		{
			get
			{
				return _Phone;
			}
			set
			{
				// Phone text is kept exactly as assigned, with no trimming or normalization. "555
				// 0100" and "5550100" therefore compare as different, and each assignment reports
				// a change.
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
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute()]
		[DataMemberAttribute()]
		public virtual global::System.String Department
		{
			get
			{
				return _Department;
			}
			set
			{
				if (_Department != value)
				{
					OnDepartmentChanging(value);
					ReportPropertyChanging("Department");
					_Department = StructuralObject.SetValidValue(value, true);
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
		[EdmScalarPropertyAttribute()]
		[DataMemberAttribute()]
		public virtual global::System.String OtherPhone
		{
			get
			{
				return _OtherPhone;
			}
			set
			{
				// OtherPhone, HomePhone, Mobile, Fax and AsstPhone each repeat this sequence with
				// their own name string. A block copied for a new column needs every occurrence of
				// the name changed, including the two report strings, or the tracker will be told
				// about the wrong member.
				if (_OtherPhone != value)
				{
					OnOtherPhoneChanging(value);
					ReportPropertyChanging("OtherPhone");
					_OtherPhone = StructuralObject.SetValidValue(value, true);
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
		[EdmScalarPropertyAttribute()]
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
					OnHomePhoneChanging(value);
					ReportPropertyChanging("HomePhone");
					_HomePhone = StructuralObject.SetValidValue(value, true);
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
		[EdmScalarPropertyAttribute()]
		[DataMemberAttribute()]
		public virtual global::System.String Mobile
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
					_Mobile = StructuralObject.SetValidValue(value, true);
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
		[EdmScalarPropertyAttribute()]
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
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute()]
		[DataMemberAttribute()]
		public virtual global::System.String Assistant
		{
			get
			{
				return _Assistant;
			}
			set
			{
				// Assistant and AsstPhone are separate strings; setting one never validates or
				// fills the other.
				if (_Assistant != value)
				{
					OnAssistantChanging(value);
					ReportPropertyChanging("Assistant");
					_Assistant = StructuralObject.SetValidValue(value, true);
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
		[EdmScalarPropertyAttribute()]
		[DataMemberAttribute()]
		public virtual Nullable<global::System.DateTime> DateofBirth
		{
			get
			{
				return _DateofBirth;
			}
			set
			{
				// DateTime? equality compares ticks only. A value that differs from the stored one
				// only in Kind, Local versus Utc, counts as equal and is not stored.
				if (_DateofBirth != value)
				{
					OnDateofBirthChanging(value);
					ReportPropertyChanging("DateofBirth");
					_DateofBirth = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("DateofBirth");
					OnDateofBirthChanged();
				}
			}
		}
		private Nullable<global::System.DateTime> _DateofBirth;
		partial void OnDateofBirthChanging(Nullable<global::System.DateTime> value);
		partial void OnDateofBirthChanged();
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute()]
		[DataMemberAttribute()]
		public virtual global::System.String Tag
		{
			get
			{
				return _Tag;
			}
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
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute()]
		[DataMemberAttribute()]
		public virtual global::System.String ReportsTo
		{
			get
			{
				return _ReportsTo;
			}
			set
			{
				// ReportsTo is free text and not a key; the setter does not check it against any
				// other contact.
				if (_ReportsTo != value)
				{
					OnReportsToChanging(value);
					ReportPropertyChanging("ReportsTo");
					_ReportsTo = StructuralObject.SetValidValue(value, true);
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
		[EdmScalarPropertyAttribute()]
		[DataMemberAttribute()]
		public virtual global::System.String AsstPhone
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
					_AsstPhone = StructuralObject.SetValidValue(value, true);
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
		[EdmScalarPropertyAttribute()]
		[DataMemberAttribute()]
		public virtual Nullable<global::System.Int64> CreatedBy
		{
			get
			{
				return _CreatedBy;
			}
			set
			{
				// A plain settable value. Nothing in this class fills CreatedBy, CreatedTime or
				// their Modified counterparts on its own.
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
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute()]
		[DataMemberAttribute()]
		public virtual global::System.String CreatedByName
		{
			get
			{
				return _CreatedByName;
			}
			set
			{
				// Kept apart from CreatedBy; changing the id does not refresh this name, and
				// changing the name does not alter the id.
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
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute()]
		[DataMemberAttribute()]
		public virtual Nullable<global::System.Boolean> EmailOptOut
		{
			get
			{
				return _EmailOptOut;
			}
			set
			{
				// A bool? has three states. Moving between any two of null, false and true always
				// reports, since each pair compares unequal.
				if (_EmailOptOut != value)
				{
					OnEmailOptOutChanging(value);
					ReportPropertyChanging("EmailOptOut");
					_EmailOptOut = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("EmailOptOut");
					OnEmailOptOutChanged();
				}
			}
		}
		private Nullable<global::System.Boolean> _EmailOptOut;
		partial void OnEmailOptOutChanging(Nullable<global::System.Boolean> value);
		partial void OnEmailOptOutChanged();
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute()]
		[DataMemberAttribute()]
		public virtual Nullable<global::System.Int64> ModifiedBy
		{
			get
			{
				return _ModifiedBy;
			}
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
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute()]
		[DataMemberAttribute()]
		public virtual global::System.String ModifiedByName
		{
			get
			{
				return _ModifiedByName;
			}
			set
			{
				// Like CreatedByName, this text is not tied to ModifiedBy by any code here.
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
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute()]
		[DataMemberAttribute()]
		public virtual global::System.String SkypeID
		{
			get
			{
				return _SkypeID;
			}
			set
			{
				if (_SkypeID != value)
				{
					OnSkypeIDChanging(value);
					ReportPropertyChanging("SkypeID");
					_SkypeID = StructuralObject.SetValidValue(value, true);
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
		[EdmScalarPropertyAttribute()]
		[DataMemberAttribute()]
		public virtual Nullable<global::System.Int32> Integer
		{
			get
			{
				return _Integer;
			}
			set
			{
				// Unlike the long-typed members, this one is int?. A caller assigning a long needs
				// an explicit cast, which wraps in an unchecked context: (int)2147483648L becomes
				// -2147483648.
				if (_Integer != value)
				{
					OnIntegerChanging(value);
					ReportPropertyChanging("Integer");
					_Integer = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("Integer");
					OnIntegerChanged();
				}
			}
		}
		private Nullable<global::System.Int32> _Integer;
		partial void OnIntegerChanging(Nullable<global::System.Int32> value);
		partial void OnIntegerChanged();
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute()]
		[DataMemberAttribute()]
		public virtual Nullable<global::System.Boolean> AddtoQuickBooks
		{
			get
			{
				return _AddtoQuickBooks;
			}
			set
			{
				// Null here means unset and is distinct from false. Readers need a null check or
				// GetValueOrDefault before treating the value as a bool.
				if (_AddtoQuickBooks != value)
				{
					OnAddtoQuickBooksChanging(value);
					ReportPropertyChanging("AddtoQuickBooks");
					_AddtoQuickBooks = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("AddtoQuickBooks");
					OnAddtoQuickBooksChanged();
				}
			}
		}
		private Nullable<global::System.Boolean> _AddtoQuickBooks;
		partial void OnAddtoQuickBooksChanging(Nullable<global::System.Boolean> value);
		partial void OnAddtoQuickBooksChanged();
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute()]
		[DataMemberAttribute()]
		public virtual Nullable<global::System.Decimal> Decimal109
		{
			get
			{
				return _Decimal109;
			}
			set
			{
				// Decimal equality ignores scale. Replacing 1.0m with 1.00m compares equal, so the
				// new scale is never stored or reported.
				if (_Decimal109 != value)
				{
					OnDecimal109Changing(value);
					ReportPropertyChanging("Decimal109");
					_Decimal109 = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("Decimal109");
					OnDecimal109Changed();
				}
			}
		}
		private Nullable<global::System.Decimal> _Decimal109;
		partial void OnDecimal109Changing(Nullable<global::System.Decimal> value);
		partial void OnDecimal109Changed();
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute()]
		[DataMemberAttribute()]
		public virtual global::System.String SecondaryEmail
		{
			get
			{
				return _SecondaryEmail;
			}
			set
			{
				if (_SecondaryEmail != value)
				{
					OnSecondaryEmailChanging(value);
					ReportPropertyChanging("SecondaryEmail");
					_SecondaryEmail = StructuralObject.SetValidValue(value, true);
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
		[EdmScalarPropertyAttribute()]
		[DataMemberAttribute()]
		public virtual Nullable<global::System.Int64> LongInteger18
		{
			get
			{
				return _LongInteger18;
			}
			set
			{
				// Nullable long with the same null-versus-0 rule as Owner and Vendor.
				if (_LongInteger18 != value)
				{
					OnLongInteger18Changing(value);
					ReportPropertyChanging("LongInteger18");
					_LongInteger18 = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("LongInteger18");
					OnLongInteger18Changed();
				}
			}
		}
		private Nullable<global::System.Int64> _LongInteger18;
		partial void OnLongInteger18Changing(Nullable<global::System.Int64> value);
		partial void OnLongInteger18Changed();
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute()]
		[DataMemberAttribute()]
		public virtual global::System.String Twitter
		{
			get
			{
				return _Twitter;
			}
			set
			{
				// Stored exactly as given; no prefix is added or stripped before the comparison or
				// the write.
				if (_Twitter != value)
				{
					OnTwitterChanging(value);
					ReportPropertyChanging("Twitter");
					_Twitter = StructuralObject.SetValidValue(value, true);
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
		[EdmScalarPropertyAttribute()]
		[DataMemberAttribute()]
		public virtual Nullable<global::System.DateTime> DateTime
		{
			get
			{
				return _DateTime;
			}
			set
			{
				// Like the other DateTime? members, a change from null to any date is reported,
				// while a Kind-only change is not.
				if (_DateTime != value)
				{
					OnDateTimeChanging(value);
					ReportPropertyChanging("DateTime");
					_DateTime = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("DateTime");
					OnDateTimeChanged();
				}
			}
		}
		/// <summary>
		/// Inside this class, DateTime and Decimal are also property names. The field and hook
		/// types are spelled with global::System so they reach the framework types rather than
		/// those properties.
		/// </summary>
		private Nullable<global::System.DateTime> _DateTime;
		partial void OnDateTimeChanging(Nullable<global::System.DateTime> value);
		partial void OnDateTimeChanged();
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute()]
		[DataMemberAttribute()]
		public virtual Nullable<global::System.Decimal> Percent
		{
			get
			{
				return _Percent;
			}
			set
			{
				// No range is enforced here; 150m or -5m is stored as readily as 50m.
				if (_Percent != value)
				{
					OnPercentChanging(value);
					ReportPropertyChanging("Percent");
					_Percent = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("Percent");
					OnPercentChanged();
				}
			}
		}
		private Nullable<global::System.Decimal> _Percent;
		partial void OnPercentChanging(Nullable<global::System.Decimal> value);
		partial void OnPercentChanged();
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute()]
		[DataMemberAttribute()]
		public virtual Nullable<global::System.Decimal> Decimal
		{
			get
			{
				return _Decimal;
			}
			set
			{
				// Same scale rule as Decimal109: 2.50m and 2.5m compare equal, so switching
				// between them does nothing.
				if (_Decimal != value)
				{
					OnDecimalChanging(value);
					ReportPropertyChanging("Decimal");
					_Decimal = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("Decimal");
					OnDecimalChanged();
				}
			}
		}
		private Nullable<global::System.Decimal> _Decimal;
		partial void OnDecimalChanging(Nullable<global::System.Decimal> value);
		partial void OnDecimalChanged();
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute()]
		[DataMemberAttribute()]
		public virtual global::System.String Multilinetextfield
		{
			get
			{
				return _Multilinetextfield;
			}
			set
			{
				// A difference only in line endings, \r\n versus \n, or in trailing spaces counts
				// as a change and is reported.
				if (_Multilinetextfield != value)
				{
					OnMultilinetextfieldChanging(value);
					ReportPropertyChanging("Multilinetextfield");
					_Multilinetextfield = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("Multilinetextfield");
					OnMultilinetextfieldChanged();
				}
			}
		}
		private global::System.String _Multilinetextfield;
		partial void OnMultilinetextfieldChanging(global::System.String value);
		partial void OnMultilinetextfieldChanged();
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute()]
		[DataMemberAttribute()]
		public virtual global::System.String Text255
		{
			get
			{
				return _Text255;
			}
			set
			{
				// The setter enforces no maximum length; SetValidValue checks only for null.
				if (_Text255 != value)
				{
					OnText255Changing(value);
					ReportPropertyChanging("Text255");
					_Text255 = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("Text255");
					OnText255Changed();
				}
			}
		}
		private global::System.String _Text255;
		partial void OnText255Changing(global::System.String value);
		partial void OnText255Changed();
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute()]
		[DataMemberAttribute()]
		public virtual global::System.String PickList
		{
			get
			{
				return _PickList;
			}
			set
			{
				// Any text is accepted; the setter checks it against no list of allowed values.
				if (_PickList != value)
				{
					OnPickListChanging(value);
					ReportPropertyChanging("PickList");
					_PickList = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("PickList");
					OnPickListChanged();
				}
			}
		}
		private global::System.String _PickList;
		partial void OnPickListChanging(global::System.String value);
		partial void OnPickListChanged();
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute()]
		[DataMemberAttribute()]
		public virtual Nullable<global::System.Double> CurrencyTest
		{
			get
			{
				return _CurrencyTest;
			}
			set
			{
				// double.NaN never equals itself. Assigning NaN when the stored value is already
				// NaN still passes this test and reports a change every time.
				if (_CurrencyTest != value)
				{
					OnCurrencyTestChanging(value);
					ReportPropertyChanging("CurrencyTest");
					_CurrencyTest = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("CurrencyTest");
					OnCurrencyTestChanged();
				}
			}
		}
		private Nullable<global::System.Double> _CurrencyTest;
		partial void OnCurrencyTestChanging(Nullable<global::System.Double> value);
		partial void OnCurrencyTestChanged();
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute()]
		[DataMemberAttribute()]
		public virtual global::System.String TestField
		{
			get
			{
				return _TestField;
			}
			set
			{
				if (_TestField != value)
				{
					OnTestFieldChanging(value);
					ReportPropertyChanging("TestField");
					_TestField = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("TestField");
					OnTestFieldChanged();
				}
			}
		}
		private global::System.String _TestField;
		partial void OnTestFieldChanging(global::System.String value);
		partial void OnTestFieldChanged();
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute()]
		[DataMemberAttribute()]
		public virtual global::System.String MultiselectPickList
		{
			get
			{
				return _MultiselectPickList;
			}
			set
			{
				// Stored as one string; the setter neither splits it nor checks the individual
				// selections.
				if (_MultiselectPickList != value)
				{
					OnMultiselectPickListChanging(value);
					ReportPropertyChanging("MultiselectPickList");
					_MultiselectPickList = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("MultiselectPickList");
					OnMultiselectPickListChanged();
				}
			}
		}
		private global::System.String _MultiselectPickList;
		partial void OnMultiselectPickListChanging(global::System.String value);
		partial void OnMultiselectPickListChanged();
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute()]
		[DataMemberAttribute()]
		public virtual global::System.String TestField1
		{
			get
			{
				return _TestField1;
			}
			set
			{
				// TestField through TestField6 and Testspace are independent columns, and each
				// block passes its own name string to both reports.
				if (_TestField1 != value)
				{
					OnTestField1Changing(value);
					ReportPropertyChanging("TestField1");
					_TestField1 = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("TestField1");
					OnTestField1Changed();
				}
			}
		}
		private global::System.String _TestField1;
		partial void OnTestField1Changing(global::System.String value);
		partial void OnTestField1Changed();
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute()]
		[DataMemberAttribute()]
		public virtual global::System.String UserId
		{
			get
			{
				return _UserId;
			}
			set
			{
				// UserId is a string, unlike the long-typed CreatedBy and ModifiedBy, so the
				// comparison is textual: "7" and "07" differ.
				if (_UserId != value)
				{
					OnUserIdChanging(value);
					ReportPropertyChanging("UserId");
					_UserId = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("UserId");
					OnUserIdChanged();
				}
			}
		}
		private global::System.String _UserId;
		partial void OnUserIdChanging(global::System.String value);
		partial void OnUserIdChanged();
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute()]
		[DataMemberAttribute()]
		public virtual global::System.String TestField2
		{
			get
			{
				return _TestField2;
			}
			set
			{
				if (_TestField2 != value)
				{
					OnTestField2Changing(value);
					ReportPropertyChanging("TestField2");
					_TestField2 = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("TestField2");
					OnTestField2Changed();
				}
			}
		}
		private global::System.String _TestField2;
		partial void OnTestField2Changing(global::System.String value);
		partial void OnTestField2Changed();
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute()]
		[DataMemberAttribute()]
		public virtual global::System.String TestField3
		{
			get
			{
				return _TestField3;
			}
			set
			{
				if (_TestField3 != value)
				{
					OnTestField3Changing(value);
					ReportPropertyChanging("TestField3");
					_TestField3 = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("TestField3");
					OnTestField3Changed();
				}
			}
		}
		private global::System.String _TestField3;
		partial void OnTestField3Changing(global::System.String value);
		partial void OnTestField3Changed();
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute()]
		[DataMemberAttribute()]
		public virtual global::System.String TestField4
		{
			get
			{
				return _TestField4;
			}
			set
			{
				if (_TestField4 != value)
				{
					OnTestField4Changing(value);
					ReportPropertyChanging("TestField4");
					_TestField4 = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("TestField4");
					OnTestField4Changed();
				}
			}
		}
		private global::System.String _TestField4;
		partial void OnTestField4Changing(global::System.String value);
		partial void OnTestField4Changed();
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute()]
		[DataMemberAttribute()]
		public virtual Nullable<global::System.DateTime> CreatedTime
		{
			get
			{
				return _CreatedTime;
			}
			set
			{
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
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute()]
		[DataMemberAttribute()]
		public virtual Nullable<global::System.DateTime> ModifiedTime
		{
			get
			{
				return _ModifiedTime;
			}
			set
			{
				// Not updated when other properties change; a caller has to assign it like any
				// other member.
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
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute()]
		[DataMemberAttribute()]
		public virtual global::System.String TestField5
		{
			get
			{
				return _TestField5;
			}
			set
			{
				if (_TestField5 != value)
				{
					OnTestField5Changing(value);
					ReportPropertyChanging("TestField5");
					_TestField5 = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("TestField5");
					OnTestField5Changed();
				}
			}
		}
		private global::System.String _TestField5;
		partial void OnTestField5Changing(global::System.String value);
		partial void OnTestField5Changed();
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute()]
		[DataMemberAttribute()]
		public virtual global::System.String TestField6
		{
			get
			{
				return _TestField6;
			}
			set
			{
				if (_TestField6 != value)
				{
					OnTestField6Changing(value);
					ReportPropertyChanging("TestField6");
					_TestField6 = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("TestField6");
					OnTestField6Changed();
				}
			}
		}
		private global::System.String _TestField6;
		partial void OnTestField6Changing(global::System.String value);
		partial void OnTestField6Changed();
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute()]
		[DataMemberAttribute()]
		public virtual Nullable<global::System.DateTime> LastActivityTime
		{
			get
			{
				return _LastActivityTime;
			}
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
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute()]
		[DataMemberAttribute()]
		public virtual global::System.String Testspace
		{
			get
			{
				return _Testspace;
			}
			set
			{
				// Same nullable-text sequence as the test fields; the name string in both reports
				// is exactly "Testspace".
				if (_Testspace != value)
				{
					OnTestspaceChanging(value);
					ReportPropertyChanging("Testspace");
					_Testspace = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("Testspace");
					OnTestspaceChanged();
				}
			}
		}
		private global::System.String _Testspace;
		partial void OnTestspaceChanging(global::System.String value);
		partial void OnTestspaceChanged();
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute()]
		[DataMemberAttribute()]
		public virtual global::System.String Currency
		{
			get
			{
				return _Currency;
			}
			set
			{
				// Currency is text and ExchangeRate is a double?. Setting one does not validate or
				// adjust the other.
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
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute()]
		[DataMemberAttribute()]
		public virtual Nullable<global::System.Double> ExchangeRate
		{
			get
			{
				return _ExchangeRate;
			}
			set
			{
				// The comparison is exact binary equality. A rate computed as 0.1 + 0.2 differs
				// from a stored 0.3, so it is reported as a change.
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
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute()]
		[DataMemberAttribute()]
		public virtual global::System.String MailingStreet
		{
			get
			{
				return _MailingStreet;
			}
			set
			{
				// The Mailing and Other address members form two parallel sets, and no setter
				// copies values from one set to the other.
				if (_MailingStreet != value)
				{
					OnMailingStreetChanging(value);
					ReportPropertyChanging("MailingStreet");
					_MailingStreet = StructuralObject.SetValidValue(value, true);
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
		[EdmScalarPropertyAttribute()]
		[DataMemberAttribute()]
		public virtual global::System.String OtherStreet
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
					_OtherStreet = StructuralObject.SetValidValue(value, true);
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
		[EdmScalarPropertyAttribute()]
		[DataMemberAttribute()]
		public virtual global::System.String MailingCity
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
					_MailingCity = StructuralObject.SetValidValue(value, true);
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
		[EdmScalarPropertyAttribute()]
		[DataMemberAttribute()]
		public virtual global::System.String OtherCity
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
					_OtherCity = StructuralObject.SetValidValue(value, true);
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
		[EdmScalarPropertyAttribute()]
		[DataMemberAttribute()]
		public virtual global::System.String MailingState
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
					_MailingState = StructuralObject.SetValidValue(value, true);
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
		[EdmScalarPropertyAttribute()]
		[DataMemberAttribute()]
		public virtual global::System.String OtherState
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
					_OtherState = StructuralObject.SetValidValue(value, true);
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
		[EdmScalarPropertyAttribute()]
		[DataMemberAttribute()]
		public virtual global::System.String MailingZip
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
					_MailingZip = StructuralObject.SetValidValue(value, true);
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
		[EdmScalarPropertyAttribute()]
		[DataMemberAttribute()]
		public virtual global::System.String OtherZip
		{
			get
			{
				return _OtherZip;
			}
			set
			{
				if (_OtherZip != value)
				{
					OnOtherZipChanging(value);
					ReportPropertyChanging("OtherZip");
					_OtherZip = StructuralObject.SetValidValue(value, true);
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
		[EdmScalarPropertyAttribute()]
		[DataMemberAttribute()]
		public virtual global::System.String MailingCountry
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
					_MailingCountry = StructuralObject.SetValidValue(value, true);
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
		[EdmScalarPropertyAttribute()]
		[DataMemberAttribute()]
		public virtual global::System.String OtherCountry
		{
			get
			{
				return _OtherCountry;
			}
			set
			{
				if (_OtherCountry != value)
				{
					OnOtherCountryChanging(value);
					ReportPropertyChanging("OtherCountry");
					_OtherCountry = StructuralObject.SetValidValue(value, true);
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
		[EdmScalarPropertyAttribute()]
		[DataMemberAttribute()]
		public virtual global::System.String Description
		{
			get
			{
				return _Description;
			}
			set
			{
				// Free text with no length or content check; only null-ness is passed to
				// SetValidValue, and null is allowed.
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
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute()]
		[DataMemberAttribute()]
		public virtual global::System.Byte[] ContactImage
		{
			get
			{
				return _ContactImage;
			}
			set
			{
				// Arrays compare by reference. Assigning a new array with identical bytes counts
				// as a change. Editing bytes inside the current array and assigning that same
				// array again is skipped and never reported.
				if (_ContactImage != value)
				{
					OnContactImageChanging(value);
					ReportPropertyChanging("ContactImage");
					// Passing true lets the image be cleared to null.
					_ContactImage = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("ContactImage");
					OnContactImageChanged();
				}
			}
		}
		/// <summary>
		/// The getter hands out this field directly, so a caller can change its bytes in place
		/// without any setter or change report running.
		/// </summary>
		private global::System.Byte[] _ContactImage;
		partial void OnContactImageChanging(global::System.Byte[] value);
		partial void OnContactImageChanged();
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmRelationshipNavigationPropertyAttribute("DemoCenter.Entity_v2", "FK_Contacts_Account_Accounts_Id_Contacts_Account", "Account1")]
		[SoapIgnore()]
		[XmlIgnore()]
		[DataMemberAttribute()]
		public virtual Account Account1
		{
			// XmlIgnore and SoapIgnore keep this member out of XML and SOAP serialization, while
			// DataMember keeps it in data contract serialization.
			get
			{
				// Returns the Value of the EntityReference for the Account1 role of the
				// FK_Contacts_Account relationship, or null when no Account is related. With lazy
				// loading on, as the ZohoCRMEntities constructors set it, reading this on a
				// tracked contact whose reference is not yet loaded first loads the Account.
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Account>("DemoCenter.Entity_v2.FK_Contacts_Account_Accounts_Id_Contacts_Account", "Account1").Value;
			}
			// Assigning an Account sets the reference's Value, which adds or replaces the
			// relationship; assigning null removes it.
			set
			{
				((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Account>("DemoCenter.Entity_v2.FK_Contacts_Account_Accounts_Id_Contacts_Account", "Account1").Value = value;
			}
		}
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[BrowsableAttribute(false)]
		[DataMemberAttribute()]
		public EntityReference<Account> Account1Reference
		{
			get
			{
				// Exposes the EntityReference itself, with Load and IsLoaded, for explicit
				// loading. It must use the same relationship and role names as Account1 so that
				// both members see one relationship.
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Account>("DemoCenter.Entity_v2.FK_Contacts_Account_Accounts_Id_Contacts_Account", "Account1");
			}
			set
			{
				// A non-null value is installed as the reference object through
				// InitializeRelatedReference, which data contract deserialization reaches through
				// this property's DataMember. Null instead clears the current reference's Value,
				// so the reference object remains and only the related Account is removed.
				if ((value != null))
				{
					((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Account>("DemoCenter.Entity_v2.FK_Contacts_Account_Accounts_Id_Contacts_Account", "Account1", value);
				}
				else
				{
					((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Account>("DemoCenter.Entity_v2.FK_Contacts_Account_Accounts_Id_Contacts_Account", "Account1").Value = null;
				}
			}
		}
	}

	#endregion
	
}
