/*
 * Maps one Item row to an Entity Framework 4 EntityObject whose scalar properties and one Account
 * link are tracked by the object context. Every scalar setter follows the same path: return early
 * on an equal value, call the OnXChanging hook, report the pending change, store the value after a
 * null check chosen by the column's nullability, report the completed change, then call
 * OnXChanged. The Account link is not held in a field; it is read and written through the entity's
 * RelationshipManager under one relationship name. CreateItem fills the seven required properties,
 * and the data contract attribute keeps shared object references intact when graphs are
 * serialized.
 */
using System;
using System.ComponentModel;
using System.Data.EntityClient;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace DemoCenter.Entity
{
    #region Entities
    
    /// <summary>
    /// EngineType: EntityFramework4
    /// </summary>
    [Serializable]
    [System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="DemoCenter.Entity", Name="Item")]
    [System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    public partial class Item : System.Data.Objects.DataClasses.EntityObject
    {
		/// <summary>
        /// Create a new Item object.
        /// </summary>
		public static Item CreateItem(global::System.String id, global::System.String syncToken, global::System.DateTime metaDataCreateTime, global::System.DateTime metaDataLastUpdatedTime, global::System.Boolean active, global::System.String name, global::System.Decimal unitPrice)
        {
			// Uses an object initializer, so each assignment runs the property setter below and
			// fires its hooks and change reports on the new, unattached object. Id, SyncToken and
			// Name must not be null, because their setters pass isNullable false to SetValidValue,
			// which throws on null. Optional properties keep their defaults: for example
			// CreateItem("1", "0", t, t, true, "Widget", 9.99m) leaves Description, Level,
			// PurchaseCost and every account reference null.
			return new Item() {
				Id = id,
				SyncToken = syncToken,
				MetaDataCreateTime = metaDataCreateTime,
				MetaDataLastUpdatedTime = metaDataLastUpdatedTime,
				Active = active,
				Name = name,
				UnitPrice = unitPrice,
			};
        }

		#region Properties

		/// <summary>
		/// Backing field for the entity key. The attribute below marks Id as the key and
		/// non-nullable, so the object context tells Item instances apart by this string.
		/// </summary>
		private global::System.String _Id;
		[DataMemberAttribute()]
		[EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
		public global::System.String Id
		{
			// Every scalar getter in this class reads its backing field directly, with no
			// notification or conversion.
			get
			{
				var value = _Id;
				return value;
			}
			set
			{
				// Strings are compared by ordinal value, so assigning an equal value returns
				// before any hook or report and the entity is not marked modified. A value that
				// differs only in case, such as "abc" replacing "ABC", still counts as a change.
				if (_Id != value)
				{
					// The Changing hook sees the proposed value while the field still holds the
					// old one. If an implementation throws, none of the following steps run, so
					// neither the field nor the change tracker is touched.
					OnIdChanging(value);
					// ReportPropertyChanging must come before the write and ReportPropertyChanged
					// after it, both with the same name, so the change tracker can record the
					// original value. The string must match the mapped property name exactly.
					ReportPropertyChanging("Id");
					// With isNullable false, SetValidValue throws on null. By then
					// ReportPropertyChanging has already run, but the field keeps its old value.
					_Id = StructuralObject.SetValidValue(value, false);					
					ReportPropertyChanged("Id");
					OnIdChanged();
				}
			}
		}

		/// <summary>
		/// Required string. Its setter repeats the Id pattern, including the rejection of null; the
		/// scalar setters below differ only in name, type and nullability flag.
		/// </summary>
		private global::System.String _SyncToken;
		[DataMemberAttribute()]
		[EdmScalarPropertyAttribute(IsNullable=false)]
		public global::System.String SyncToken
		{
			get
			{
				var value = _SyncToken;
				return value;
			}
			set
			{
				if (_SyncToken != value)
				{
					OnSyncTokenChanging(value);
					ReportPropertyChanging("SyncToken");
					_SyncToken = StructuralObject.SetValidValue(value, false);
					ReportPropertyChanged("SyncToken");
					OnSyncTokenChanged();
				}
			}
		}

		/// <summary>
		/// Required timestamp. DateTime is a value type, so an Item built without CreateItem holds
		/// DateTime.MinValue here until it is assigned.
		/// </summary>
		private global::System.DateTime _MetaDataCreateTime;
		[DataMemberAttribute()]
		[EdmScalarPropertyAttribute(IsNullable=false)]
		public global::System.DateTime MetaDataCreateTime
		{
			get
			{
				var value = _MetaDataCreateTime;
				return value;
			}
			set
			{
				// DateTime equality compares ticks only. Assigning the same instant with a
				// different Kind counts as no change, so the stored Kind is not updated.
				if (_MetaDataCreateTime != value)
				{
					OnMetaDataCreateTimeChanging(value);
					ReportPropertyChanging("MetaDataCreateTime");
					// The DateTime overload of SetValidValue takes no nullability flag, since the
					// type cannot hold null; the value is stored as given.
					_MetaDataCreateTime = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("MetaDataCreateTime");
					OnMetaDataCreateTimeChanged();
				}
			}
		}

		private global::System.DateTime _MetaDataLastUpdatedTime;
		[DataMemberAttribute()]
		[EdmScalarPropertyAttribute(IsNullable=false)]
		public global::System.DateTime MetaDataLastUpdatedTime
		{
			get
			{
				var value = _MetaDataLastUpdatedTime;
				return value;
			}
			set
			{
				if (_MetaDataLastUpdatedTime != value)
				{
					OnMetaDataLastUpdatedTimeChanging(value);
					ReportPropertyChanging("MetaDataLastUpdatedTime");
					_MetaDataLastUpdatedTime = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("MetaDataLastUpdatedTime");
					OnMetaDataLastUpdatedTimeChanged();
				}
			}
		}

		/// <summary>
		/// Required flag. Its bool default is false, so an Item built without CreateItem starts
		/// inactive.
		/// </summary>
		private global::System.Boolean _Active;
		[DataMemberAttribute()]
		[EdmScalarPropertyAttribute(IsNullable=false)]
		public global::System.Boolean Active
		{
			get
			{
				var value = _Active;
				return value;
			}
			set
			{
				// Only a real flip from true to false, or the reverse, reaches the hooks and
				// change reports.
				if (_Active != value)
				{
					OnActiveChanging(value);
					ReportPropertyChanging("Active");
					_Active = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("Active");
					OnActiveChanged();
				}
			}
		}

		/// <summary>
		/// Required string, guarded like Id: a null assignment throws inside SetValidValue.
		/// </summary>
		private global::System.String _Name;
		[DataMemberAttribute()]
		[EdmScalarPropertyAttribute(IsNullable=false)]
		public global::System.String Name
		{
			get
			{
				var value = _Name;
				return value;
			}
			set
			{
				if (_Name != value)
				{
					OnNameChanging(value);
					ReportPropertyChanging("Name");
					_Name = StructuralObject.SetValidValue(value, false);
					ReportPropertyChanged("Name");
					OnNameChanged();
				}
			}
		}

		/// <summary>
		/// Optional column. Its setter passes isNullable true.
		/// </summary>
		private global::System.String _Description;
		[DataMemberAttribute()]
		[EdmScalarPropertyAttribute()]
		public global::System.String Description
		{
			get
			{
				var value = _Description;
				return value;
			}
			set
			{
				if (_Description != value)
				{
					OnDescriptionChanging(value);
					ReportPropertyChanging("Description");
					// With isNullable true, SetValidValue accepts null, so assigning null stores
					// null and still reports the change.
					_Description = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("Description");
					OnDescriptionChanged();
				}
			}
		}

		/// <summary>
		/// Optional flag stored as Nullable&lt;bool&gt;, so it has three states: null, false and
		/// true.
		/// </summary>
		private global::System.Nullable<global::System.Boolean> _SubItem;
		[DataMemberAttribute()]
		[EdmScalarPropertyAttribute()]
		public global::System.Nullable<global::System.Boolean> SubItem
		{
			get
			{
				var value = _SubItem;
				return value;
			}
			set
			{
				// This is a lifted comparison: null != false is true. Moving from false to null,
				// or from null to false, therefore counts as a change and fires both hooks.
				if (_SubItem != value)
				{
					OnSubItemChanging(value);
					ReportPropertyChanging("SubItem");
					_SubItem = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("SubItem");
					OnSubItemChanged();
				}
			}
		}

		/// <summary>
		/// Holds the parent's id as a plain string. No shown setter checks it against ParentRefName
		/// or Level.
		/// </summary>
		private global::System.String _ParentRefId;
		[DataMemberAttribute()]
		[EdmScalarPropertyAttribute()]
		public global::System.String ParentRefId
		{
			get
			{
				var value = _ParentRefId;
				return value;
			}
			set
			{
				if (_ParentRefId != value)
				{
					OnParentRefIdChanging(value);
					ReportPropertyChanging("ParentRefId");
					_ParentRefId = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("ParentRefId");
					OnParentRefIdChanged();
				}
			}
		}

		private global::System.String _ParentRefName;
		[DataMemberAttribute()]
		[EdmScalarPropertyAttribute()]
		public global::System.String ParentRefName
		{
			get
			{
				var value = _ParentRefName;
				return value;
			}
			set
			{
				if (_ParentRefName != value)
				{
					OnParentRefNameChanging(value);
					ReportPropertyChanging("ParentRefName");
					_ParentRefName = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("ParentRefName");
					OnParentRefNameChanged();
				}
			}
		}

		/// <summary>
		/// Optional integer, null by default.
		/// </summary>
		private global::System.Nullable<global::System.Int32> _Level;
		[DataMemberAttribute()]
		[EdmScalarPropertyAttribute()]
		public global::System.Nullable<global::System.Int32> Level
		{
			get
			{
				var value = _Level;
				return value;
			}
			set
			{
				// A change from null to 0 passes this test even though 0 is the int default,
				// because a lifted comparison with null is never equal.
				if (_Level != value)
				{
					OnLevelChanging(value);
					ReportPropertyChanging("Level");
					_Level = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("Level");
					OnLevelChanged();
				}
			}
		}

		/// <summary>
		/// Optional string, nullable like Description.
		/// </summary>
		private global::System.String _FullyQualifiedName;
		[DataMemberAttribute()]
		[EdmScalarPropertyAttribute()]
		public global::System.String FullyQualifiedName
		{
			get
			{
				var value = _FullyQualifiedName;
				return value;
			}
			set
			{
				if (_FullyQualifiedName != value)
				{
					OnFullyQualifiedNameChanging(value);
					ReportPropertyChanging("FullyQualifiedName");
					_FullyQualifiedName = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("FullyQualifiedName");
					OnFullyQualifiedNameChanged();
				}
			}
		}

		/// <summary>
		/// Optional three-state flag, compared like SubItem.
		/// </summary>
		private global::System.Nullable<global::System.Boolean> _Taxable;
		[DataMemberAttribute()]
		[EdmScalarPropertyAttribute()]
		public global::System.Nullable<global::System.Boolean> Taxable
		{
			get
			{
				var value = _Taxable;
				return value;
			}
			set
			{
				if (_Taxable != value)
				{
					OnTaxableChanging(value);
					ReportPropertyChanging("Taxable");
					_Taxable = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("Taxable");
					OnTaxableChanged();
				}
			}
		}

		private global::System.Nullable<global::System.Boolean> _SalesTaxInclusive;
		[DataMemberAttribute()]
		[EdmScalarPropertyAttribute()]
		public global::System.Nullable<global::System.Boolean> SalesTaxInclusive
		{
			get
			{
				var value = _SalesTaxInclusive;
				return value;
			}
			set
			{
				if (_SalesTaxInclusive != value)
				{
					OnSalesTaxInclusiveChanging(value);
					ReportPropertyChanging("SalesTaxInclusive");
					_SalesTaxInclusive = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("SalesTaxInclusive");
					OnSalesTaxInclusiveChanged();
				}
			}
		}

		/// <summary>
		/// Required price. Its decimal default is 0, which applies to an Item built without
		/// CreateItem.
		/// </summary>
		private global::System.Decimal _UnitPrice;
		[DataMemberAttribute()]
		[EdmScalarPropertyAttribute(IsNullable=false)]
		public global::System.Decimal UnitPrice
		{
			get
			{
				var value = _UnitPrice;
				return value;
			}
			set
			{
				// Decimal equality ignores scale. Replacing 9.9m with 9.90m is treated as equal,
				// so neither hook nor change report runs and the stored value keeps its old scale.
				if (_UnitPrice != value)
				{
					OnUnitPriceChanging(value);
					ReportPropertyChanging("UnitPrice");
					_UnitPrice = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("UnitPrice");
					OnUnitPriceChanged();
				}
			}
		}

		/// <summary>
		/// Optional string, nullable like Description.
		/// </summary>
		private global::System.String _Type;
		[DataMemberAttribute()]
		[EdmScalarPropertyAttribute()]
		public global::System.String Type
		{
			get
			{
				var value = _Type;
				return value;
			}
			set
			{
				if (_Type != value)
				{
					OnTypeChanging(value);
					ReportPropertyChanging("Type");
					_Type = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("Type");
					OnTypeChanged();
				}
			}
		}

		/// <summary>
		/// Holds the income account id as a plain string. Neither this setter nor the
		/// Account_IncomeAccountRefId navigation property below writes the other's value.
		/// </summary>
		private global::System.String _IncomeAccountRefId;
		[DataMemberAttribute()]
		[EdmScalarPropertyAttribute()]
		public global::System.String IncomeAccountRefId
		{
			get
			{
				var value = _IncomeAccountRefId;
				return value;
			}
			set
			{
				if (_IncomeAccountRefId != value)
				{
					OnIncomeAccountRefIdChanging(value);
					ReportPropertyChanging("IncomeAccountRefId");
					_IncomeAccountRefId = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("IncomeAccountRefId");
					OnIncomeAccountRefIdChanged();
				}
			}
		}

		/// <summary>
		/// Optional display name paired with IncomeAccountRefId. Each is set on its own.
		/// </summary>
		private global::System.String _IncomeAccountRefName;
		[DataMemberAttribute()]
		[EdmScalarPropertyAttribute()]
		public global::System.String IncomeAccountRefName
		{
			get
			{
				var value = _IncomeAccountRefName;
				return value;
			}
			set
			{
				if (_IncomeAccountRefName != value)
				{
					OnIncomeAccountRefNameChanging(value);
					ReportPropertyChanging("IncomeAccountRefName");
					_IncomeAccountRefName = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("IncomeAccountRefName");
					OnIncomeAccountRefNameChanged();
				}
			}
		}

		private global::System.String _PurchaseDesc;
		[DataMemberAttribute()]
		[EdmScalarPropertyAttribute()]
		public global::System.String PurchaseDesc
		{
			get
			{
				var value = _PurchaseDesc;
				return value;
			}
			set
			{
				if (_PurchaseDesc != value)
				{
					OnPurchaseDescChanging(value);
					ReportPropertyChanging("PurchaseDesc");
					_PurchaseDesc = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("PurchaseDesc");
					OnPurchaseDescChanged();
				}
			}
		}

		/// <summary>
		/// Optional three-state flag, compared like SubItem.
		/// </summary>
		private global::System.Nullable<global::System.Boolean> _PurchaseTaxInclusive;
		[DataMemberAttribute()]
		[EdmScalarPropertyAttribute()]
		public global::System.Nullable<global::System.Boolean> PurchaseTaxInclusive
		{
			get
			{
				var value = _PurchaseTaxInclusive;
				return value;
			}
			set
			{
				if (_PurchaseTaxInclusive != value)
				{
					OnPurchaseTaxInclusiveChanging(value);
					ReportPropertyChanging("PurchaseTaxInclusive");
					_PurchaseTaxInclusive = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("PurchaseTaxInclusive");
					OnPurchaseTaxInclusiveChanged();
				}
			}
		}

		/// <summary>
		/// Optional amount. Null and 0m differ here, so clearing a zero cost to null is reported as
		/// a change.
		/// </summary>
		private global::System.Nullable<global::System.Decimal> _PurchaseCost;
		[DataMemberAttribute()]
		[EdmScalarPropertyAttribute()]
		public global::System.Nullable<global::System.Decimal> PurchaseCost
		{
			get
			{
				var value = _PurchaseCost;
				return value;
			}
			set
			{
				// Lifted decimal comparison: two non-null values follow the scale rule used for
				// UnitPrice, so 5.0m and 5.00m count as equal.
				if (_PurchaseCost != value)
				{
					OnPurchaseCostChanging(value);
					ReportPropertyChanging("PurchaseCost");
					_PurchaseCost = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("PurchaseCost");
					OnPurchaseCostChanged();
				}
			}
		}

		/// <summary>
		/// Optional string id. Unlike IncomeAccountRefId, it has no navigation property in this
		/// class.
		/// </summary>
		private global::System.String _ExpenseAccountRefId;
		[DataMemberAttribute()]
		[EdmScalarPropertyAttribute()]
		public global::System.String ExpenseAccountRefId
		{
			get
			{
				var value = _ExpenseAccountRefId;
				return value;
			}
			set
			{
				if (_ExpenseAccountRefId != value)
				{
					OnExpenseAccountRefIdChanging(value);
					ReportPropertyChanging("ExpenseAccountRefId");
					_ExpenseAccountRefId = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("ExpenseAccountRefId");
					OnExpenseAccountRefIdChanged();
				}
			}
		}

		private global::System.String _ExpenseAccountRefName;
		[DataMemberAttribute()]
		[EdmScalarPropertyAttribute()]
		public global::System.String ExpenseAccountRefName
		{
			get
			{
				var value = _ExpenseAccountRefName;
				return value;
			}
			set
			{
				if (_ExpenseAccountRefName != value)
				{
					OnExpenseAccountRefNameChanging(value);
					ReportPropertyChanging("ExpenseAccountRefName");
					_ExpenseAccountRefName = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("ExpenseAccountRefName");
					OnExpenseAccountRefNameChanged();
				}
			}
		}

		/// <summary>
		/// Optional string id with no navigation property, stored as given.
		/// </summary>
		private global::System.String _AssetAccountRefId;
		[DataMemberAttribute()]
		[EdmScalarPropertyAttribute()]
		public global::System.String AssetAccountRefId
		{
			get
			{
				var value = _AssetAccountRefId;
				return value;
			}
			set
			{
				if (_AssetAccountRefId != value)
				{
					OnAssetAccountRefIdChanging(value);
					ReportPropertyChanging("AssetAccountRefId");
					_AssetAccountRefId = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("AssetAccountRefId");
					OnAssetAccountRefIdChanged();
				}
			}
		}

		private global::System.String _AssetAccountRefName;
		[DataMemberAttribute()]
		[EdmScalarPropertyAttribute()]
		public global::System.String AssetAccountRefName
		{
			get
			{
				var value = _AssetAccountRefName;
				return value;
			}
			set
			{
				if (_AssetAccountRefName != value)
				{
					OnAssetAccountRefNameChanging(value);
					ReportPropertyChanging("AssetAccountRefName");
					_AssetAccountRefName = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("AssetAccountRefName");
					OnAssetAccountRefNameChanged();
				}
			}
		}

		/// <summary>
		/// Optional three-state flag. Its setter does not read or change QtyOnHand.
		/// </summary>
		private global::System.Nullable<global::System.Boolean> _TrackQtyOnHand;
		[DataMemberAttribute()]
		[EdmScalarPropertyAttribute()]
		public global::System.Nullable<global::System.Boolean> TrackQtyOnHand
		{
			get
			{
				var value = _TrackQtyOnHand;
				return value;
			}
			set
			{
				if (_TrackQtyOnHand != value)
				{
					OnTrackQtyOnHandChanging(value);
					ReportPropertyChanging("TrackQtyOnHand");
					_TrackQtyOnHand = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("TrackQtyOnHand");
					OnTrackQtyOnHandChanged();
				}
			}
		}

		/// <summary>
		/// Optional quantity. Null and 0m are different values to the change check.
		/// </summary>
		private global::System.Nullable<global::System.Decimal> _QtyOnHand;
		[DataMemberAttribute()]
		[EdmScalarPropertyAttribute()]
		public global::System.Nullable<global::System.Decimal> QtyOnHand
		{
			get
			{
				var value = _QtyOnHand;
				return value;
			}
			set
			{
				if (_QtyOnHand != value)
				{
					OnQtyOnHandChanging(value);
					ReportPropertyChanging("QtyOnHand");
					_QtyOnHand = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("QtyOnHand");
					OnQtyOnHandChanged();
				}
			}
		}

		/// <summary>
		/// Optional tax code id paired with SalesTaxCodeRefName. Each is set on its own.
		/// </summary>
		private global::System.String _SalesTaxCodeRefId;
		[DataMemberAttribute()]
		[EdmScalarPropertyAttribute()]
		public global::System.String SalesTaxCodeRefId
		{
			get
			{
				var value = _SalesTaxCodeRefId;
				return value;
			}
			set
			{
				if (_SalesTaxCodeRefId != value)
				{
					OnSalesTaxCodeRefIdChanging(value);
					ReportPropertyChanging("SalesTaxCodeRefId");
					_SalesTaxCodeRefId = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("SalesTaxCodeRefId");
					OnSalesTaxCodeRefIdChanged();
				}
			}
		}

		private global::System.String _SalesTaxCodeRefName;
		[DataMemberAttribute()]
		[EdmScalarPropertyAttribute()]
		public global::System.String SalesTaxCodeRefName
		{
			get
			{
				var value = _SalesTaxCodeRefName;
				return value;
			}
			set
			{
				if (_SalesTaxCodeRefName != value)
				{
					OnSalesTaxCodeRefNameChanging(value);
					ReportPropertyChanging("SalesTaxCodeRefName");
					_SalesTaxCodeRefName = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("SalesTaxCodeRefName");
					OnSalesTaxCodeRefNameChanged();
				}
			}
		}

		/// <summary>
		/// Optional tax code id, stored as given with null allowed.
		/// </summary>
		private global::System.String _PurchaseTaxCodeRefId;
		[DataMemberAttribute()]
		[EdmScalarPropertyAttribute()]
		public global::System.String PurchaseTaxCodeRefId
		{
			get
			{
				var value = _PurchaseTaxCodeRefId;
				return value;
			}
			set
			{
				if (_PurchaseTaxCodeRefId != value)
				{
					OnPurchaseTaxCodeRefIdChanging(value);
					ReportPropertyChanging("PurchaseTaxCodeRefId");
					_PurchaseTaxCodeRefId = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("PurchaseTaxCodeRefId");
					OnPurchaseTaxCodeRefIdChanged();
				}
			}
		}

		private global::System.String _PurchaseTaxCodeRefName;
		[DataMemberAttribute()]
		[EdmScalarPropertyAttribute()]
		public global::System.String PurchaseTaxCodeRefName
		{
			get
			{
				var value = _PurchaseTaxCodeRefName;
				return value;
			}
			set
			{
				if (_PurchaseTaxCodeRefName != value)
				{
					OnPurchaseTaxCodeRefNameChanging(value);
					ReportPropertyChanging("PurchaseTaxCodeRefName");
					_PurchaseTaxCodeRefName = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("PurchaseTaxCodeRefName");
					OnPurchaseTaxCodeRefNameChanged();
				}
			}
		}

		/// <summary>
		/// Optional date, null by default.
		/// </summary>
		private global::System.Nullable<global::System.DateTime> _InvStartDate;
		[DataMemberAttribute()]
		[EdmScalarPropertyAttribute()]
		public global::System.Nullable<global::System.DateTime> InvStartDate
		{
			get
			{
				var value = _InvStartDate;
				return value;
			}
			set
			{
				// Lifted comparison: two non-null values are compared by ticks, as for
				// MetaDataCreateTime, and null differs from any date.
				if (_InvStartDate != value)
				{
					OnInvStartDateChanging(value);
					ReportPropertyChanging("InvStartDate");
					_InvStartDate = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("InvStartDate");
					OnInvStartDateChanged();
				}
			}
		}
		#endregion

		#region Navigation Properties

		/// <summary>
		/// Navigation property to the Account at the far end of the named relationship. XmlIgnore
		/// and SoapIgnore leave it out of XML and SOAP serialization, while DataMember keeps it in
		/// data contract serialization.
		/// </summary>
		[XmlIgnoreAttribute()]
		[SoapIgnoreAttribute()]
		[DataMemberAttribute()]
		[EdmRelationshipNavigationPropertyAttribute("DemoCenter.Entity", "FK_Item_IncomeAccountRefId_Account_Id_IncomeAccount", "Account_IncomeAccountRefId")]
		public Account Account_IncomeAccountRefId
		{
			get
			{
				// Looks up the EntityReference by relationship and role name on each access and
				// returns its Value, which is null when no related Account is present.
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Account>("DemoCenter.Entity.FK_Item_IncomeAccountRefId_Account_Id_IncomeAccount", "Account_IncomeAccountRefId").Value;
			}
			// Assigning sets the reference's Value, so the relationship manager adds, replaces or
			// removes the link. Assigning null removes it.
			set
			{
				((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Account>("DemoCenter.Entity.FK_Item_IncomeAccountRefId_Account_Id_IncomeAccount", "Account_IncomeAccountRefId").Value = value;
			}
		}

		/// <summary>
		/// Exposes the EntityReference itself, so callers can reach its methods such as Load.
		/// Browsable false hides it from property grids.
		/// </summary>
		[BrowsableAttribute(false)]
		[DataMemberAttribute()]
		public EntityReference<Account> Account_IncomeAccountRefIdReference
		{
			get
			{
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Account>("DemoCenter.Entity.FK_Item_IncomeAccountRefId_Account_Id_IncomeAccount", "Account_IncomeAccountRefId");
			}
			set
			{
				// A non-null reference is attached through InitializeRelatedReference, which takes
				// over the given EntityReference object. Null cannot go down that path, so the
				// null case clears the related Account through the existing reference instead.
				if (value != null)
				{
					((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Account>("DemoCenter.Entity.FK_Item_IncomeAccountRefId_Account_Id_IncomeAccount", "Account_IncomeAccountRefId", value);
				}
				else
				{
					((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Account>("DemoCenter.Entity.FK_Item_IncomeAccountRefId_Account_Id_IncomeAccount", "Account_IncomeAccountRefId").Value = null;
				}
			}
		}
		#endregion

		
		#region Validation Methods

        /// <summary>
        /// Partial method declarations: an implementation may be written in another part of this
        /// partial class. A hook left without a body is removed together with every call to it, so
        /// unimplemented hooks cost nothing at run time.
        /// </summary>
        partial void OnInitialized();

        /// <summary>
        /// Each Changing hook receives the proposed value before the field is written and may throw
        /// to stop the assignment.
        /// </summary>
        partial void OnIdChanging(global::System.String value);
        /// <summary>
        /// Each Changed hook takes no argument and runs after ReportPropertyChanged, so it reads
        /// the new value through the property.
        /// </summary>
        partial void OnIdChanged();

        partial void OnSyncTokenChanging(global::System.String value);
        partial void OnSyncTokenChanged();

        partial void OnMetaDataCreateTimeChanging(global::System.DateTime value);
        partial void OnMetaDataCreateTimeChanged();

        partial void OnMetaDataLastUpdatedTimeChanging(global::System.DateTime value);
        partial void OnMetaDataLastUpdatedTimeChanged();

        partial void OnActiveChanging(global::System.Boolean value);
        partial void OnActiveChanged();

        partial void OnNameChanging(global::System.String value);
        partial void OnNameChanged();

        partial void OnDescriptionChanging(global::System.String value);
        partial void OnDescriptionChanged();

        partial void OnSubItemChanging(global::System.Nullable<global::System.Boolean> value);
        partial void OnSubItemChanged();

        partial void OnParentRefIdChanging(global::System.String value);
        partial void OnParentRefIdChanged();

        partial void OnParentRefNameChanging(global::System.String value);
        partial void OnParentRefNameChanged();

        partial void OnLevelChanging(global::System.Nullable<global::System.Int32> value);
        partial void OnLevelChanged();

        partial void OnFullyQualifiedNameChanging(global::System.String value);
        partial void OnFullyQualifiedNameChanged();

        partial void OnTaxableChanging(global::System.Nullable<global::System.Boolean> value);
        partial void OnTaxableChanged();

        partial void OnSalesTaxInclusiveChanging(global::System.Nullable<global::System.Boolean> value);
        partial void OnSalesTaxInclusiveChanged();

        /// <summary>
        /// UnitPrice hooks fire only when the scale-insensitive decimal comparison finds a
        /// different value.
        /// </summary>
        partial void OnUnitPriceChanging(global::System.Decimal value);
        partial void OnUnitPriceChanged();

        partial void OnTypeChanging(global::System.String value);
        partial void OnTypeChanged();

        partial void OnIncomeAccountRefIdChanging(global::System.String value);
        partial void OnIncomeAccountRefIdChanged();

        partial void OnIncomeAccountRefNameChanging(global::System.String value);
        partial void OnIncomeAccountRefNameChanged();

        partial void OnPurchaseDescChanging(global::System.String value);
        partial void OnPurchaseDescChanged();

        partial void OnPurchaseTaxInclusiveChanging(global::System.Nullable<global::System.Boolean> value);
        partial void OnPurchaseTaxInclusiveChanged();

        partial void OnPurchaseCostChanging(global::System.Nullable<global::System.Decimal> value);
        partial void OnPurchaseCostChanged();

        partial void OnExpenseAccountRefIdChanging(global::System.String value);
        partial void OnExpenseAccountRefIdChanged();

        partial void OnExpenseAccountRefNameChanging(global::System.String value);
        partial void OnExpenseAccountRefNameChanged();

        partial void OnAssetAccountRefIdChanging(global::System.String value);
        partial void OnAssetAccountRefIdChanged();

        partial void OnAssetAccountRefNameChanging(global::System.String value);
        partial void OnAssetAccountRefNameChanged();

        partial void OnTrackQtyOnHandChanging(global::System.Nullable<global::System.Boolean> value);
        partial void OnTrackQtyOnHandChanged();

        partial void OnQtyOnHandChanging(global::System.Nullable<global::System.Decimal> value);
        partial void OnQtyOnHandChanged();

        partial void OnSalesTaxCodeRefIdChanging(global::System.String value);
        partial void OnSalesTaxCodeRefIdChanged();

        partial void OnSalesTaxCodeRefNameChanging(global::System.String value);
        partial void OnSalesTaxCodeRefNameChanged();

        partial void OnPurchaseTaxCodeRefIdChanging(global::System.String value);
        partial void OnPurchaseTaxCodeRefIdChanged();

        partial void OnPurchaseTaxCodeRefNameChanging(global::System.String value);
        partial void OnPurchaseTaxCodeRefNameChanged();

        /// <summary>
        /// Last hook pair. Like every other pair, it fires only when its setter's equality check
        /// finds a different value, and the Changing hook always runs before the Changed hook.
        /// </summary>
        partial void OnInvStartDateChanging(global::System.Nullable<global::System.DateTime> value);
        partial void OnInvStartDateChanged();

        #endregion
    }

    #endregion
    
    
}
