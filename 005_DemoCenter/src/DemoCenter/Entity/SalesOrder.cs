/*
 * Defines the SalesOrder entity that an Entity Framework ObjectContext materializes and tracks. It
 * is a flat record of order totals, currency codes and rates, customer columns, and shipping and
 * billing address columns, plus one link to a Customer. A static factory creates an instance and
 * sets only the key. Every scalar property works the same way: the getter returns a private
 * backing field, and the setter acts only when the new value differs. It then calls
 * ReportPropertyChanging, stores the value through StructuralObject.SetValidValue, and calls
 * ReportPropertyChanged, so the change tracker and any PropertyChanging or PropertyChanged
 * listeners see each real edit. The Customer navigation members go through the RelationshipManager
 * instead of fields, so the link lives in the framework's relationship state rather than in this
 * object.
 */
using System;

namespace DemoCenter.Entity
{
    #region Entities
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="DemoCenter.Entity", Name="SalesOrder")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public class SalesOrder : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new SalesOrder object.
        /// </summary>
        /// <param name="orderId">Initial value of the OrderId property.</param>
        public static SalesOrder CreateSalesOrder(global::System.Int32 orderId)
        {
            // The implicit parameterless constructor leaves every backing field at its default:
            // null for each string and Nullable field, and 0 for _OrderId. Nothing else is
            // initialized, so a caller must assign any further columns before the order is saved.
            SalesOrder salesOrder = new SalesOrder();
            // The assignment goes through the OrderId setter, not the field, so the notification
            // calls still run on this new, detached object. Because _OrderId starts at 0,
            // CreateSalesOrder(0) fails the inequality check and makes no calls at all.
            // CreateSalesOrder(42) reports Changing, stores 42, and then reports Changed.
            salesOrder.OrderId = orderId;
            // Returns the new instance unattached. Adding or attaching it to a context is left to
            // the caller, and only after that does the tracker record a state for it.
            return salesOrder;
        }

        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 OrderId
        {
            get
            {
                // Reads the field directly, with no conversion. An order from CreateSalesOrder
                // returns the factory argument, and a bare new SalesOrder() returns 0.
                return _OrderId;
            }
            set
            {
                // OrderId is the entity key (EntityKeyProperty=true). Thanks to this inequality
                // check, assigning the key it already holds never reaches the tracker. That makes
                // a same-value assignment a no-op even on an entity that is attached and no longer
                // in the Added state, where the framework does not let key members change.
                if (_OrderId != value)
                {
                    // ReportPropertyChanging runs before the field is overwritten so that the
                    // tracker can capture the original value. On an attached entity that is not in
                    // the Added state, a key change is refused here with an
                    // InvalidOperationException. Because that refusal happens before the
                    // assignment below, the field keeps its old value.
                    ReportPropertyChanging("OrderId");
                    // A non-nullable Int32 has nothing for SetValidValue to reject, so the value
                    // comes back exactly as given. Null cannot arrive here, because the property
                    // type is int and the attribute declares IsNullable=false.
                    _OrderId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    // ReportPropertyChanged completes the pair. On an attached entity it marks
                    // OrderId as modified in its state entry, and it raises PropertyChanged for
                    // bound listeners. The two calls must stay together, in this order and with
                    // the same name, because Changed relies on the original value that Changing
                    // recorded.
                    ReportPropertyChanged("OrderId");
                }
            }
        }
        /// <summary>
        /// Backing store for the key, read and written only through OrderId. Writing it directly
        /// would skip both notifications, so the tracker would neither capture an original value
        /// nor mark the column modified.
        /// </summary>
        private global::System.Int32 _OrderId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String IncrementId
        {
            get
            {
                // An order made by CreateSalesOrder returns null here until a value is assigned,
                // because only the key is set at creation.
                return _IncrementId;
            }
            set
            {
                // String != compares the characters ordinally, so changing "A" to "a" counts as a
                // change and fires both notifications. Assigning a different string instance with
                // identical characters fails the check and does nothing.
                if (_IncrementId != value)
                {
                    ReportPropertyChanging("IncrementId");
                    // The true argument tells the String overload of SetValidValue that null is
                    // allowed, matching the plain EdmScalarPropertyAttribute, whose IsNullable
                    // defaults to true. With false, a null assignment would throw a
                    // ConstraintException instead. The text is stored as given, with no trimming
                    // or length check.
                    _IncrementId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("IncrementId");
                }
            }
        }
        private global::System.String _IncrementId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.Int32> ParentId
        {
            get
            {
                return _ParentId;
            }
            set
            {
                // The != on Nullable<int> is lifted. Null compared with null is equal, so the
                // events are skipped. Null compared with 0 is unequal, so changing ParentId from
                // null to 0 is reported even though 0 is the default of the underlying int.
                if (_ParentId != value)
                {
                    ReportPropertyChanging("ParentId");
                    // The Nullable<int> overload of SetValidValue returns the value as is, null
                    // included, so clearing ParentId stores null.
                    _ParentId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ParentId");
                }
            }
        }
        private Nullable<global::System.Int32> _ParentId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.Int32> StoreId
        {
            get
            {
                return _StoreId;
            }
            set
            {
                // As with ParentId, assigning null to a StoreId that is already null is skipped.
                // Any change between null and a number, or between two numbers, runs the full
                // Changing, store, Changed sequence.
                if (_StoreId != value)
                {
                    ReportPropertyChanging("StoreId");
                    _StoreId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StoreId");
                }
            }
        }
        /// <summary>
        /// Stays null until assigned. The factory never touches it, so an order created by
        /// CreateSalesOrder carries no store id.
        /// </summary>
        private Nullable<global::System.Int32> _StoreId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.DateTime> CreatedAt
        {
            get
            {
                return _CreatedAt;
            }
            set
            {
                // DateTime equality compares ticks and ignores Kind. Assigning the same instant
                // with a different DateTimeKind, such as Utc over Local with identical ticks, is
                // therefore treated as no change, and the stored value keeps its earlier Kind.
                if (_CreatedAt != value)
                {
                    ReportPropertyChanging("CreatedAt");
                    _CreatedAt = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("CreatedAt");
                }
            }
        }
        private Nullable<global::System.DateTime> _CreatedAt;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.DateTime> UpdatedAt
        {
            get
            {
                return _UpdatedAt;
            }
            // Nothing in this class refreshes UpdatedAt or CreatedAt on its own. Both change only
            // when a caller assigns them, and the tracker then treats them like any other column.
            set
            {
                if (_UpdatedAt != value)
                {
                    ReportPropertyChanging("UpdatedAt");
                    _UpdatedAt = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("UpdatedAt");
                }
            }
        }
        private Nullable<global::System.DateTime> _UpdatedAt;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String IsActive
        {
            get
            {
                return _IsActive;
            }
            set
            {
                // IsActive is held as text and compared by its characters. Switching from "1" to
                // "true" is reported as a change, and any string, including an empty one, is
                // accepted.
                if (_IsActive != value)
                {
                    ReportPropertyChanging("IsActive");
                    // Because the second argument is true, assigning null clears IsActive without
                    // an error. On an attached entity the column is then recorded as modified,
                    // with null as its new value.
                    _IsActive = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("IsActive");
                }
            }
        }
        private global::System.String _IsActive;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.Int32> CustomerId
        {
            get
            {
                return _CustomerId;
            }
            set
            {
                // This setter writes only _CustomerId and calls nothing on the
                // RelationshipManager. Any alignment between this column and the Customer
                // navigation property below is left to the framework, not to this code.
                if (_CustomerId != value)
                {
                    ReportPropertyChanging("CustomerId");
                    // The nullable id is stored as given. No range check applies here, so 0 or a
                    // negative number is accepted.
                    _CustomerId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("CustomerId");
                }
            }
        }
        private Nullable<global::System.Int32> _CustomerId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String TaxAmount
        {
            get
            {
                return _TaxAmount;
            }
            set
            {
                // Amounts are strings, so equality is textual. Changing "10.0" to "10.00" fires
                // both notifications and marks the column modified even though the numbers match,
                // while assigning "10" over "10" does nothing. No parsing or rounding happens
                // here.
                if (_TaxAmount != value)
                {
                    ReportPropertyChanging("TaxAmount");
                    _TaxAmount = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("TaxAmount");
                }
            }
        }
        private global::System.String _TaxAmount;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String ShippingAmount
        {
            get
            {
                return _ShippingAmount;
            }
            set
            {
                // Setting ShippingAmount to null when it is already null does nothing. Setting ""
                // over null is a change, because the empty string and null are distinct values to
                // this comparison.
                if (_ShippingAmount != value)
                {
                    ReportPropertyChanging("ShippingAmount");
                    _ShippingAmount = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("ShippingAmount");
                }
            }
        }
        private global::System.String _ShippingAmount;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String DiscountAmount
        {
            get
            {
                return _DiscountAmount;
            }
            set
            {
                // The sign is not examined, so "5" and "-5" are both stored as given. Nothing here
                // compares the discount with Subtotal.
                if (_DiscountAmount != value)
                {
                    ReportPropertyChanging("DiscountAmount");
                    _DiscountAmount = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("DiscountAmount");
                }
            }
        }
        private global::System.String _DiscountAmount;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Subtotal
        {
            get
            {
                return _Subtotal;
            }
            set
            {
                // Changing Subtotal reports only the Subtotal column. GrandTotal and the other
                // totals are not recomputed or notified, so a binding on GrandTotal sees no event
                // from this setter.
                if (_Subtotal != value)
                {
                    ReportPropertyChanging("Subtotal");
                    _Subtotal = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Subtotal");
                }
            }
        }
        private global::System.String _Subtotal;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String GrandTotal
        {
            get
            {
                return _GrandTotal;
            }
            set
            {
                // GrandTotal is not calculated from Subtotal, TaxAmount, ShippingAmount and
                // DiscountAmount anywhere in this class. It holds exactly what the last caller
                // assigned, so keeping the totals consistent is up to the code that sets them.
                if (_GrandTotal != value)
                {
                    ReportPropertyChanging("GrandTotal");
                    _GrandTotal = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("GrandTotal");
                }
            }
        }
        private global::System.String _GrandTotal;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String TotalPaid
        {
            get
            {
                return _TotalPaid;
            }
            set
            {
                // TotalPaid is independent of GrandTotal. No comparison between the amount paid
                // and the amount due happens in this setter.
                if (_TotalPaid != value)
                {
                    ReportPropertyChanging("TotalPaid");
                    _TotalPaid = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("TotalPaid");
                }
            }
        }
        private global::System.String _TotalPaid;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String TotalRefunded
        {
            get
            {
                return _TotalRefunded;
            }
            set
            {
                // TotalRefunded is a separate column from TotalOnlineRefunded and
                // TotalOfflineRefunded. Setting either of those leaves this one unchanged, and
                // none of the three setters reads the others.
                if (_TotalRefunded != value)
                {
                    ReportPropertyChanging("TotalRefunded");
                    _TotalRefunded = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("TotalRefunded");
                }
            }
        }
        private global::System.String _TotalRefunded;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String TotalQtyOrdered
        {
            get
            {
                return _TotalQtyOrdered;
            }
            set
            {
                // A quantity kept as a string compares as text, so "2" and "2.0000" are different
                // values, and replacing one with the other is recorded as a change.
                if (_TotalQtyOrdered != value)
                {
                    ReportPropertyChanging("TotalQtyOrdered");
                    _TotalQtyOrdered = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("TotalQtyOrdered");
                }
            }
        }
        private global::System.String _TotalQtyOrdered;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String TotalCanceled
        {
            get
            {
                return _TotalCanceled;
            }
            set
            {
                // As with every string column here, the value is never parsed, so text that is not
                // a number is stored without complaint.
                if (_TotalCanceled != value)
                {
                    ReportPropertyChanging("TotalCanceled");
                    _TotalCanceled = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("TotalCanceled");
                }
            }
        }
        private global::System.String _TotalCanceled;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String TotalInvoiced
        {
            get
            {
                return _TotalInvoiced;
            }
            set
            {
                if (_TotalInvoiced != value)
                {
                    ReportPropertyChanging("TotalInvoiced");
                    _TotalInvoiced = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("TotalInvoiced");
                }
            }
        }
        /// <summary>
        /// Holds the last assigned text. It starts as null on every new instance, and only the
        /// setter above writes it.
        /// </summary>
        private global::System.String _TotalInvoiced;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String TotalOnlineRefunded
        {
            get
            {
                return _TotalOnlineRefunded;
            }
            set
            {
                if (_TotalOnlineRefunded != value)
                {
                    ReportPropertyChanging("TotalOnlineRefunded");
                    _TotalOnlineRefunded = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("TotalOnlineRefunded");
                }
            }
        }
        private global::System.String _TotalOnlineRefunded;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String TotalOfflineRefunded
        {
            get
            {
                return _TotalOfflineRefunded;
            }
            set
            {
                if (_TotalOfflineRefunded != value)
                {
                    ReportPropertyChanging("TotalOfflineRefunded");
                    _TotalOfflineRefunded = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("TotalOfflineRefunded");
                }
            }
        }
        private global::System.String _TotalOfflineRefunded;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String BaseTaxAmount
        {
            get
            {
                return _BaseTaxAmount;
            }
            set
            {
                // The Base-prefixed amounts are separate columns from the unprefixed ones. Nothing
                // in this class multiplies by StoreToBaseRate or BaseToOrderRate, so setting
                // BaseTaxAmount leaves TaxAmount unchanged, and each must be assigned on its own.
                if (_BaseTaxAmount != value)
                {
                    ReportPropertyChanging("BaseTaxAmount");
                    _BaseTaxAmount = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("BaseTaxAmount");
                }
            }
        }
        private global::System.String _BaseTaxAmount;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String BaseShippingAmount
        {
            get
            {
                return _BaseShippingAmount;
            }
            set
            {
                // Each Base setter raises its notifications under its own property name. A
                // listener filtering on "ShippingAmount" hears nothing when BaseShippingAmount
                // changes.
                if (_BaseShippingAmount != value)
                {
                    ReportPropertyChanging("BaseShippingAmount");
                    _BaseShippingAmount = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("BaseShippingAmount");
                }
            }
        }
        private global::System.String _BaseShippingAmount;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String BaseDiscountAmount
        {
            get
            {
                return _BaseDiscountAmount;
            }
            set
            {
                if (_BaseDiscountAmount != value)
                {
                    ReportPropertyChanging("BaseDiscountAmount");
                    _BaseDiscountAmount = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("BaseDiscountAmount");
                }
            }
        }
        private global::System.String _BaseDiscountAmount;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String BaseSubtotal
        {
            get
            {
                return _BaseSubtotal;
            }
            set
            {
                if (_BaseSubtotal != value)
                {
                    ReportPropertyChanging("BaseSubtotal");
                    _BaseSubtotal = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("BaseSubtotal");
                }
            }
        }
        private global::System.String _BaseSubtotal;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String BaseGrandTotal
        {
            get
            {
                return _BaseGrandTotal;
            }
            set
            {
                // BaseGrandTotal is independent of BaseSubtotal and the other Base amounts, just
                // as GrandTotal is independent of its unprefixed counterparts.
                if (_BaseGrandTotal != value)
                {
                    ReportPropertyChanging("BaseGrandTotal");
                    _BaseGrandTotal = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("BaseGrandTotal");
                }
            }
        }
        private global::System.String _BaseGrandTotal;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String BaseTotalPaid
        {
            get
            {
                return _BaseTotalPaid;
            }
            set
            {
                if (_BaseTotalPaid != value)
                {
                    ReportPropertyChanging("BaseTotalPaid");
                    _BaseTotalPaid = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("BaseTotalPaid");
                }
            }
        }
        private global::System.String _BaseTotalPaid;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String BaseTotalRefunded
        {
            get
            {
                return _BaseTotalRefunded;
            }
            set
            {
                if (_BaseTotalRefunded != value)
                {
                    ReportPropertyChanging("BaseTotalRefunded");
                    _BaseTotalRefunded = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("BaseTotalRefunded");
                }
            }
        }
        private global::System.String _BaseTotalRefunded;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String BaseTotalQtyOrdered
        {
            get
            {
                return _BaseTotalQtyOrdered;
            }
            set
            {
                // Stored as text like TotalQtyOrdered and not linked to it. Assigning one never
                // updates the other.
                if (_BaseTotalQtyOrdered != value)
                {
                    ReportPropertyChanging("BaseTotalQtyOrdered");
                    _BaseTotalQtyOrdered = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("BaseTotalQtyOrdered");
                }
            }
        }
        private global::System.String _BaseTotalQtyOrdered;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String BaseTotalCanceled
        {
            get
            {
                return _BaseTotalCanceled;
            }
            set
            {
                if (_BaseTotalCanceled != value)
                {
                    ReportPropertyChanging("BaseTotalCanceled");
                    _BaseTotalCanceled = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("BaseTotalCanceled");
                }
            }
        }
        private global::System.String _BaseTotalCanceled;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String BaseTotalInvoiced
        {
            get
            {
                return _BaseTotalInvoiced;
            }
            set
            {
                if (_BaseTotalInvoiced != value)
                {
                    ReportPropertyChanging("BaseTotalInvoiced");
                    _BaseTotalInvoiced = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("BaseTotalInvoiced");
                }
            }
        }
        private global::System.String _BaseTotalInvoiced;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String BaseTotalOnlineRefunded
        {
            get
            {
                return _BaseTotalOnlineRefunded;
            }
            set
            {
                if (_BaseTotalOnlineRefunded != value)
                {
                    ReportPropertyChanging("BaseTotalOnlineRefunded");
                    _BaseTotalOnlineRefunded = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("BaseTotalOnlineRefunded");
                }
            }
        }
        private global::System.String _BaseTotalOnlineRefunded;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String BaseTotalOfflineRefunded
        {
            get
            {
                return _BaseTotalOfflineRefunded;
            }
            set
            {
                if (_BaseTotalOfflineRefunded != value)
                {
                    ReportPropertyChanging("BaseTotalOfflineRefunded");
                    _BaseTotalOfflineRefunded = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("BaseTotalOfflineRefunded");
                }
            }
        }
        private global::System.String _BaseTotalOfflineRefunded;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String BillingName
        {
            get
            {
                return _BillingName;
            }
            set
            {
                if (_BillingName != value)
                {
                    ReportPropertyChanging("BillingName");
                    // BillingName is its own column and is not built from BillingAddressFirstname
                    // and BillingAddressLastname. Changing those leaves BillingName as it was.
                    _BillingName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("BillingName");
                }
            }
        }
        private global::System.String _BillingName;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String ShippingName
        {
            get
            {
                return _ShippingName;
            }
            set
            {
                if (_ShippingName != value)
                {
                    ReportPropertyChanging("ShippingName");
                    // ShippingName follows the same rule for the shipping name fields: it is
                    // assigned separately and never derived.
                    _ShippingName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("ShippingName");
                }
            }
        }
        private global::System.String _ShippingName;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String StoreToBaseRate
        {
            get
            {
                return _StoreToBaseRate;
            }
            set
            {
                // The rates are strings too, and no setter in this class reads a rate. Changing
                // StoreToBaseRate converts nothing and affects no other property.
                if (_StoreToBaseRate != value)
                {
                    ReportPropertyChanging("StoreToBaseRate");
                    _StoreToBaseRate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("StoreToBaseRate");
                }
            }
        }
        private global::System.String _StoreToBaseRate;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String StoreToOrderRate
        {
            get
            {
                return _StoreToOrderRate;
            }
            set
            {
                if (_StoreToOrderRate != value)
                {
                    ReportPropertyChanging("StoreToOrderRate");
                    _StoreToOrderRate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("StoreToOrderRate");
                }
            }
        }
        private global::System.String _StoreToOrderRate;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String BaseToGlobalRate
        {
            get
            {
                return _BaseToGlobalRate;
            }
            set
            {
                if (_BaseToGlobalRate != value)
                {
                    ReportPropertyChanging("BaseToGlobalRate");
                    _BaseToGlobalRate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("BaseToGlobalRate");
                }
            }
        }
        private global::System.String _BaseToGlobalRate;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String BaseToOrderRate
        {
            get
            {
                return _BaseToOrderRate;
            }
            set
            {
                // Worked case: with BaseToOrderRate "1.5" and BaseGrandTotal "10", GrandTotal
                // still returns whatever was last assigned to it, not "15". Any such
                // multiplication has to happen outside this entity.
                if (_BaseToOrderRate != value)
                {
                    ReportPropertyChanging("BaseToOrderRate");
                    _BaseToOrderRate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("BaseToOrderRate");
                }
            }
        }
        private global::System.String _BaseToOrderRate;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.Decimal> Weight
        {
            get
            {
                return _Weight;
            }
            set
            {
                // Decimal equality is numeric and ignores scale. Replacing 1.5m with 1.50m is not
                // a change, so no notifications fire and the stored value keeps its earlier scale
                // of one digit. Null replaced by 0m is a change.
                if (_Weight != value)
                {
                    ReportPropertyChanging("Weight");
                    // The Nullable<decimal> overload passes the value through unchanged, so no
                    // rounding happens here.
                    _Weight = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Weight");
                }
            }
        }
        private Nullable<global::System.Decimal> _Weight;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String StoreName
        {
            get
            {
                return _StoreName;
            }
            set
            {
                // StoreName is stored independently of StoreId. Changing the id does not refresh
                // the name, and changing the name does not touch the id.
                if (_StoreName != value)
                {
                    ReportPropertyChanging("StoreName");
                    _StoreName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("StoreName");
                }
            }
        }
        private global::System.String _StoreName;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String RemoteIp
        {
            get
            {
                return _RemoteIp;
            }
            set
            {
                // No format check is made, so any string, including null or an empty one, is
                // stored.
                if (_RemoteIp != value)
                {
                    ReportPropertyChanging("RemoteIp");
                    _RemoteIp = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("RemoteIp");
                }
            }
        }
        private global::System.String _RemoteIp;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Status
        {
            get
            {
                return _Status;
            }
            set
            {
                // Status and State are two independent text columns. This class defines no allowed
                // values or transitions, so any string is accepted, and setting one never changes
                // the other.
                if (_Status != value)
                {
                    ReportPropertyChanging("Status");
                    _Status = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Status");
                }
            }
        }
        private global::System.String _Status;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String State
        {
            get
            {
                return _State;
            }
            set
            {
                if (_State != value)
                {
                    // The literal passed must equal the model property name, here "State", because
                    // the tracker looks up the member by this string. Renaming the property means
                    // updating both literals in the setter together.
                    ReportPropertyChanging("State");
                    _State = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("State");
                }
            }
        }
        private global::System.String _State;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String AppliedRuleIds
        {
            get
            {
                return _AppliedRuleIds;
            }
            set
            {
                // The ids are kept as one string and are not split or validated here. A reordered
                // list such as "2,1" replacing "1,2" therefore counts as a change.
                if (_AppliedRuleIds != value)
                {
                    ReportPropertyChanging("AppliedRuleIds");
                    _AppliedRuleIds = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("AppliedRuleIds");
                }
            }
        }
        private global::System.String _AppliedRuleIds;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String GlobalCurrencyCode
        {
            get
            {
                return _GlobalCurrencyCode;
            }
            set
            {
                // The four currency codes (global, base, store and order) are independent columns
                // with no format or length check. Equality is case-sensitive, so "usd" replacing
                // "USD" is reported as a change.
                if (_GlobalCurrencyCode != value)
                {
                    ReportPropertyChanging("GlobalCurrencyCode");
                    _GlobalCurrencyCode = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("GlobalCurrencyCode");
                }
            }
        }
        private global::System.String _GlobalCurrencyCode;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String BaseCurrencyCode
        {
            get
            {
                return _BaseCurrencyCode;
            }
            set
            {
                if (_BaseCurrencyCode != value)
                {
                    ReportPropertyChanging("BaseCurrencyCode");
                    _BaseCurrencyCode = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("BaseCurrencyCode");
                }
            }
        }
        private global::System.String _BaseCurrencyCode;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String StoreCurrencyCode
        {
            get
            {
                return _StoreCurrencyCode;
            }
            set
            {
                if (_StoreCurrencyCode != value)
                {
                    ReportPropertyChanging("StoreCurrencyCode");
                    _StoreCurrencyCode = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("StoreCurrencyCode");
                }
            }
        }
        private global::System.String _StoreCurrencyCode;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String OrderCurrencyCode
        {
            get
            {
                return _OrderCurrencyCode;
            }
            set
            {
                if (_OrderCurrencyCode != value)
                {
                    ReportPropertyChanging("OrderCurrencyCode");
                    _OrderCurrencyCode = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("OrderCurrencyCode");
                }
            }
        }
        private global::System.String _OrderCurrencyCode;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String ShippingMethod
        {
            get
            {
                return _ShippingMethod;
            }
            set
            {
                // ShippingMethod and ShippingDescription are not tied together. Updating the
                // method does not rewrite the description.
                if (_ShippingMethod != value)
                {
                    ReportPropertyChanging("ShippingMethod");
                    _ShippingMethod = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("ShippingMethod");
                }
            }
        }
        private global::System.String _ShippingMethod;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String ShippingDescription
        {
            get
            {
                return _ShippingDescription;
            }
            set
            {
                if (_ShippingDescription != value)
                {
                    ReportPropertyChanging("ShippingDescription");
                    _ShippingDescription = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("ShippingDescription");
                }
            }
        }
        private global::System.String _ShippingDescription;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String CustomerEmail
        {
            get
            {
                return _CustomerEmail;
            }
            set
            {
                // These customer columns belong to the order row. Assigning them writes only this
                // entity's fields and never touches the Customer entity reached through the
                // navigation property, and assigning Customer does not update them either.
                if (_CustomerEmail != value)
                {
                    ReportPropertyChanging("CustomerEmail");
                    _CustomerEmail = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("CustomerEmail");
                }
            }
        }
        private global::System.String _CustomerEmail;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String CustomerFirstname
        {
            get
            {
                return _CustomerFirstname;
            }
            set
            {
                if (_CustomerFirstname != value)
                {
                    ReportPropertyChanging("CustomerFirstname");
                    // Stored exactly as given, with no trimming or case change. " x" and "x" are
                    // different values, so swapping one for the other is a change.
                    _CustomerFirstname = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("CustomerFirstname");
                }
            }
        }
        private global::System.String _CustomerFirstname;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String CustomerLastname
        {
            get
            {
                return _CustomerLastname;
            }
            set
            {
                if (_CustomerLastname != value)
                {
                    ReportPropertyChanging("CustomerLastname");
                    _CustomerLastname = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("CustomerLastname");
                }
            }
        }
        private global::System.String _CustomerLastname;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.Int32> QuoteId
        {
            get
            {
                return _QuoteId;
            }
            set
            {
                // A QuoteId of 0 is stored and reported as 0, not treated as absent. Only null
                // means no value.
                if (_QuoteId != value)
                {
                    ReportPropertyChanging("QuoteId");
                    _QuoteId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("QuoteId");
                }
            }
        }
        private Nullable<global::System.Int32> _QuoteId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String IsVirtual
        {
            get
            {
                return _IsVirtual;
            }
            set
            {
                // Like IsActive, this is a flag carried as text. The stored characters are
                // compared exactly, and null is allowed.
                if (_IsVirtual != value)
                {
                    ReportPropertyChanging("IsVirtual");
                    _IsVirtual = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("IsVirtual");
                }
            }
        }
        private global::System.String _IsVirtual;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.Int32> CustomerGroupId
        {
            get
            {
                return _CustomerGroupId;
            }
            set
            {
                // The nullable group id passes through SetValidValue unchanged, and clearing it
                // stores null.
                if (_CustomerGroupId != value)
                {
                    ReportPropertyChanging("CustomerGroupId");
                    _CustomerGroupId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("CustomerGroupId");
                }
            }
        }
        private Nullable<global::System.Int32> _CustomerGroupId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String CustomerNoteNotify
        {
            get
            {
                return _CustomerNoteNotify;
            }
            set
            {
                if (_CustomerNoteNotify != value)
                {
                    ReportPropertyChanging("CustomerNoteNotify");
                    _CustomerNoteNotify = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("CustomerNoteNotify");
                }
            }
        }
        private global::System.String _CustomerNoteNotify;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String CustomerIsGuest
        {
            get
            {
                return _CustomerIsGuest;
            }
            set
            {
                // CustomerIsGuest is not derived from whether CustomerId is null. The two are set
                // separately.
                if (_CustomerIsGuest != value)
                {
                    ReportPropertyChanging("CustomerIsGuest");
                    _CustomerIsGuest = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("CustomerIsGuest");
                }
            }
        }
        private global::System.String _CustomerIsGuest;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String EmailSent
        {
            get
            {
                return _EmailSent;
            }
            set
            {
                // Setting EmailSent only records a value. Beyond the two change notifications,
                // this setter triggers nothing.
                if (_EmailSent != value)
                {
                    ReportPropertyChanging("EmailSent");
                    _EmailSent = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("EmailSent");
                }
            }
        }
        private global::System.String _EmailSent;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.Int32> GiftMessageId
        {
            get
            {
                return _GiftMessageId;
            }
            set
            {
                // GiftMessageId and GiftMessage are separate columns. Neither setter loads or
                // clears the other.
                if (_GiftMessageId != value)
                {
                    ReportPropertyChanging("GiftMessageId");
                    _GiftMessageId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("GiftMessageId");
                }
            }
        }
        private Nullable<global::System.Int32> _GiftMessageId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String GiftMessage
        {
            get
            {
                return _GiftMessage;
            }
            set
            {
                if (_GiftMessage != value)
                {
                    ReportPropertyChanging("GiftMessage");
                    _GiftMessage = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("GiftMessage");
                }
            }
        }
        private global::System.String _GiftMessage;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.Int32> ShippingAddressParentId
        {
            get
            {
                return _ShippingAddressParentId;
            }
            set
            {
                // From here on, the shipping address is flattened into ShippingAddress-prefixed
                // columns on the order itself. There is no address object, so each part is a
                // separately tracked column, and editing one part, such as the city, marks only
                // that column as modified.
                if (_ShippingAddressParentId != value)
                {
                    ReportPropertyChanging("ShippingAddressParentId");
                    _ShippingAddressParentId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ShippingAddressParentId");
                }
            }
        }
        private Nullable<global::System.Int32> _ShippingAddressParentId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String ShippingAddressIsActive
        {
            get
            {
                return _ShippingAddressIsActive;
            }
            set
            {
                if (_ShippingAddressIsActive != value)
                {
                    ReportPropertyChanging("ShippingAddressIsActive");
                    _ShippingAddressIsActive = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("ShippingAddressIsActive");
                }
            }
        }
        private global::System.String _ShippingAddressIsActive;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String ShippingAddressAddressType
        {
            get
            {
                return _ShippingAddressAddressType;
            }
            set
            {
                if (_ShippingAddressAddressType != value)
                {
                    ReportPropertyChanging("ShippingAddressAddressType");
                    _ShippingAddressAddressType = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("ShippingAddressAddressType");
                }
            }
        }
        private global::System.String _ShippingAddressAddressType;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String ShippingAddressFirstname
        {
            get
            {
                return _ShippingAddressFirstname;
            }
            set
            {
                if (_ShippingAddressFirstname != value)
                {
                    ReportPropertyChanging("ShippingAddressFirstname");
                    _ShippingAddressFirstname = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("ShippingAddressFirstname");
                }
            }
        }
        private global::System.String _ShippingAddressFirstname;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String ShippingAddressLastname
        {
            get
            {
                return _ShippingAddressLastname;
            }
            set
            {
                if (_ShippingAddressLastname != value)
                {
                    ReportPropertyChanging("ShippingAddressLastname");
                    _ShippingAddressLastname = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("ShippingAddressLastname");
                }
            }
        }
        private global::System.String _ShippingAddressLastname;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String ShippingAddressCompany
        {
            get
            {
                return _ShippingAddressCompany;
            }
            set
            {
                if (_ShippingAddressCompany != value)
                {
                    ReportPropertyChanging("ShippingAddressCompany");
                    _ShippingAddressCompany = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("ShippingAddressCompany");
                }
            }
        }
        private global::System.String _ShippingAddressCompany;
    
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
                if (_ShippingAddressStreet != value)
                {
                    ReportPropertyChanging("ShippingAddressStreet");
                    // The street is a single string. Nothing here splits multi-line input, so any
                    // line breaks are kept as part of the value.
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
        public global::System.String ShippingAddressRegion
        {
            get
            {
                return _ShippingAddressRegion;
            }
            set
            {
                // ShippingAddressRegion (text) and ShippingAddressRegionId (a number) are not kept
                // in step here. Setting one leaves the other unchanged.
                if (_ShippingAddressRegion != value)
                {
                    ReportPropertyChanging("ShippingAddressRegion");
                    _ShippingAddressRegion = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("ShippingAddressRegion");
                }
            }
        }
        private global::System.String _ShippingAddressRegion;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String ShippingAddressPostcode
        {
            get
            {
                return _ShippingAddressPostcode;
            }
            set
            {
                if (_ShippingAddressPostcode != value)
                {
                    ReportPropertyChanging("ShippingAddressPostcode");
                    // Postcodes are text, so leading zeros survive: "01234" stays "01234" rather
                    // than becoming a number.
                    _ShippingAddressPostcode = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("ShippingAddressPostcode");
                }
            }
        }
        private global::System.String _ShippingAddressPostcode;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String ShippingAddressCountryId
        {
            get
            {
                return _ShippingAddressCountryId;
            }
            set
            {
                if (_ShippingAddressCountryId != value)
                {
                    ReportPropertyChanging("ShippingAddressCountryId");
                    // Despite the Id suffix, this is a string column that SetValidValue accepts
                    // with nulls allowed, unlike the Nullable<int> id columns beside it.
                    _ShippingAddressCountryId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("ShippingAddressCountryId");
                }
            }
        }
        private global::System.String _ShippingAddressCountryId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String ShippingAddressTelephone
        {
            get
            {
                return _ShippingAddressTelephone;
            }
            set
            {
                if (_ShippingAddressTelephone != value)
                {
                    ReportPropertyChanging("ShippingAddressTelephone");
                    _ShippingAddressTelephone = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("ShippingAddressTelephone");
                }
            }
        }
        private global::System.String _ShippingAddressTelephone;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String ShippingAddressFax
        {
            get
            {
                return _ShippingAddressFax;
            }
            set
            {
                if (_ShippingAddressFax != value)
                {
                    ReportPropertyChanging("ShippingAddressFax");
                    _ShippingAddressFax = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("ShippingAddressFax");
                }
            }
        }
        private global::System.String _ShippingAddressFax;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.Int32> ShippingAddressRegionId
        {
            get
            {
                return _ShippingAddressRegionId;
            }
            set
            {
                if (_ShippingAddressRegionId != value)
                {
                    ReportPropertyChanging("ShippingAddressRegionId");
                    _ShippingAddressRegionId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ShippingAddressRegionId");
                }
            }
        }
        private Nullable<global::System.Int32> _ShippingAddressRegionId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.Int32> ShippingAddressAddressId
        {
            get
            {
                return _ShippingAddressAddressId;
            }
            set
            {
                // A nullable id for which 0 and null are distinct. It is not checked against
                // BillingAddressAddressId or anything else here.
                if (_ShippingAddressAddressId != value)
                {
                    ReportPropertyChanging("ShippingAddressAddressId");
                    _ShippingAddressAddressId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ShippingAddressAddressId");
                }
            }
        }
        private Nullable<global::System.Int32> _ShippingAddressAddressId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.Int32> BillingAddressParentId
        {
            get
            {
                return _BillingAddressParentId;
            }
            set
            {
                // The billing group mirrors the shipping group field for field but shares no state
                // with it. Copying one address to the other means assigning each property, and
                // each assignment that changes a value raises its own Changing and Changed pair
                // under its own name.
                if (_BillingAddressParentId != value)
                {
                    ReportPropertyChanging("BillingAddressParentId");
                    _BillingAddressParentId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("BillingAddressParentId");
                }
            }
        }
        private Nullable<global::System.Int32> _BillingAddressParentId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String BillingAddressIsActive
        {
            get
            {
                return _BillingAddressIsActive;
            }
            set
            {
                if (_BillingAddressIsActive != value)
                {
                    ReportPropertyChanging("BillingAddressIsActive");
                    _BillingAddressIsActive = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("BillingAddressIsActive");
                }
            }
        }
        private global::System.String _BillingAddressIsActive;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String BillingAddressAddressType
        {
            get
            {
                return _BillingAddressAddressType;
            }
            set
            {
                if (_BillingAddressAddressType != value)
                {
                    ReportPropertyChanging("BillingAddressAddressType");
                    _BillingAddressAddressType = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("BillingAddressAddressType");
                }
            }
        }
        private global::System.String _BillingAddressAddressType;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String BillingAddressFirstname
        {
            get
            {
                return _BillingAddressFirstname;
            }
            set
            {
                if (_BillingAddressFirstname != value)
                {
                    ReportPropertyChanging("BillingAddressFirstname");
                    _BillingAddressFirstname = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("BillingAddressFirstname");
                }
            }
        }
        private global::System.String _BillingAddressFirstname;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String BillingAddressLastname
        {
            get
            {
                return _BillingAddressLastname;
            }
            set
            {
                if (_BillingAddressLastname != value)
                {
                    ReportPropertyChanging("BillingAddressLastname");
                    _BillingAddressLastname = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("BillingAddressLastname");
                }
            }
        }
        private global::System.String _BillingAddressLastname;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String BillingAddressCompany
        {
            get
            {
                return _BillingAddressCompany;
            }
            set
            {
                if (_BillingAddressCompany != value)
                {
                    ReportPropertyChanging("BillingAddressCompany");
                    _BillingAddressCompany = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("BillingAddressCompany");
                }
            }
        }
        private global::System.String _BillingAddressCompany;
    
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
        public global::System.String BillingAddressRegion
        {
            get
            {
                return _BillingAddressRegion;
            }
            set
            {
                if (_BillingAddressRegion != value)
                {
                    ReportPropertyChanging("BillingAddressRegion");
                    _BillingAddressRegion = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("BillingAddressRegion");
                }
            }
        }
        private global::System.String _BillingAddressRegion;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String BillingAddressPostcode
        {
            get
            {
                return _BillingAddressPostcode;
            }
            set
            {
                if (_BillingAddressPostcode != value)
                {
                    ReportPropertyChanging("BillingAddressPostcode");
                    _BillingAddressPostcode = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("BillingAddressPostcode");
                }
            }
        }
        private global::System.String _BillingAddressPostcode;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String BillingAddressCountryId
        {
            get
            {
                return _BillingAddressCountryId;
            }
            set
            {
                if (_BillingAddressCountryId != value)
                {
                    ReportPropertyChanging("BillingAddressCountryId");
                    _BillingAddressCountryId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("BillingAddressCountryId");
                }
            }
        }
        private global::System.String _BillingAddressCountryId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String BillingAddressTelephone
        {
            get
            {
                return _BillingAddressTelephone;
            }
            set
            {
                if (_BillingAddressTelephone != value)
                {
                    ReportPropertyChanging("BillingAddressTelephone");
                    _BillingAddressTelephone = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("BillingAddressTelephone");
                }
            }
        }
        private global::System.String _BillingAddressTelephone;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String BillingAddressFax
        {
            get
            {
                return _BillingAddressFax;
            }
            set
            {
                if (_BillingAddressFax != value)
                {
                    ReportPropertyChanging("BillingAddressFax");
                    _BillingAddressFax = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("BillingAddressFax");
                }
            }
        }
        private global::System.String _BillingAddressFax;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.Int32> BillingAddressRegionId
        {
            get
            {
                return _BillingAddressRegionId;
            }
            set
            {
                if (_BillingAddressRegionId != value)
                {
                    ReportPropertyChanging("BillingAddressRegionId");
                    _BillingAddressRegionId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("BillingAddressRegionId");
                }
            }
        }
        private Nullable<global::System.Int32> _BillingAddressRegionId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.Int32> BillingAddressAddressId
        {
            get
            {
                return _BillingAddressAddressId;
            }
            set
            {
                if (_BillingAddressAddressId != value)
                {
                    ReportPropertyChanging("BillingAddressAddressId");
                    _BillingAddressAddressId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    // This is the last scalar setter, and like the others it compares before
                    // reporting. A bulk copy that assigns values already held produces no
                    // notifications for those properties.
                    ReportPropertyChanged("BillingAddressAddressId");
                }
            }
        }
        private Nullable<global::System.Int32> _BillingAddressAddressId;
    
        #endregion
    
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("DemoCenter.Entity", "FK_SalesOrders_customer_id_Customers_customer_id_SalesOrders_Customer" +
            "s", "Customer")]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        public Customer Customer
        {
            // XmlIgnore and SoapIgnore keep XmlSerializer and SOAP serialization from following
            // this link, while DataMember includes it for DataContractSerializer. With
            // IsReference=true on the class, an order and a customer that point at each other are
            // written as references instead of repeated copies.
            get
            { 
                // The cast reaches the RelationshipManager that EntityObject exposes through
                // IEntityWithRelationships. GetRelatedReference finds the reference by the
                // namespace-qualified relationship name and the target role "Customer", and both
                // must match the model, or the lookup fails. Value is whatever customer the
                // reference currently holds, which is null when none is related or loaded.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Customer>("DemoCenter.Entity.FK_SalesOrders_customer_id_Customers_customer_id_SalesOrders_Customer" +
                        "s", "Customer").Value;
            }
            // Assigning Value makes the relationship point at the given customer, or removes it
            // when null, inside the relationship manager. No field of this class changes and no
            // ReportPropertyChanging call is made, because the framework tracks relationship
            // changes in its own relationship entries.
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Customer>("DemoCenter.Entity.FK_SalesOrders_customer_id_Customers_customer_id_SalesOrders_Customer" +
                        "s", "Customer").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Data.Objects.DataClasses.EntityReference<Customer> CustomerReference
        {
            get
            {
                // Returns the EntityReference object itself rather than its Value, which gives
                // callers Load, IsLoaded and EntityKey for the customer link. The two string
                // literals join into one relationship name, the same one used by Customer.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Customer>("DemoCenter.Entity.FK_SalesOrders_customer_id_Customers_customer_id_SalesOrders_Customer" +
                        "s", "Customer");
            }
            // The setter takes one of two paths depending on whether a reference object or null is
            // supplied.
            set
            {
                // A non-null reference is installed through InitializeRelatedReference, which
                // adopts the supplied EntityReference as this end of the relationship instead of
                // copying its target. A null assignment keeps the existing reference object and
                // only sets its Value to null, so the order ends with no related customer.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Customer>("DemoCenter.Entity.FK_SalesOrders_customer_id_Customers_customer_id_SalesOrders_Customer" +
                            "s", "Customer", value);
                }
                else
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Customer>("DemoCenter.Entity.FK_SalesOrders_customer_id_Customers_customer_id_SalesOrders_Customer" +
                            "s", "Customer").Value = null;
                }
            }
        }
    
        #endregion
    }
    
    #endregion
}
