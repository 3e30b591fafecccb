/*
 * Holds per-field metadata as a mutable set of strings, flags and a path array, exposed through
 * plain get/set properties that store whatever they are given with no validation. Unset members
 * keep the CLR defaults: null for strings and the array, false for flags. IsSubField is the only
 * computed member. It derives nesting from ParentNodes or from the ParentFieldName/ChildFieldName
 * pair, so those must be set before it is read.
 */
namespace Devart.Data.QuickBooks
{
    using Devart.Connectivity;

    sealed class FieldDescriptor : IEnumValueSource
    {
        private string apiName;
        
        private string parentFieldName;
        
        private string childFieldName;
        
        /// <summary>
        /// The array reference is stored and returned as is, so a caller that changes its elements
        /// later also changes what IsSubField reports.
        /// </summary>
        private string[] parentNodes;
        
        private bool requiredForUpdate;
        
        private string arrayObject;
        
        private bool isCustomField;
        
        private string customFieldId;
        
        private string requiredQueryParameter;
        
        private bool surrogateKey;
        
        private string dmlApiName;
        
        private bool isParentId;
        
        private bool notNullOnCreate;
        
        internal string ApiName 
        {
            get 
            {
		        return this.apiName;
            }
            set 
            {
		        this.apiName = value;
            }
        }
        
        internal string ParentFieldName 
        {
            get 
            {
		        return this.parentFieldName;
            }
            set 
            {
		        this.parentFieldName = value;
            }
        }
        
        internal string ChildFieldName 
        {
            get 
            {
		        return this.childFieldName;
            }
            set 
            {
		        this.childFieldName = value;
            }
        }
        
        internal string[] ParentNodes 
        {
            get 
            {
		        return this.parentNodes;
            }
            set 
            {
		        this.parentNodes = value;
            }
        }
        
        internal bool IsSubField 
        {
            get 
            {
		        // Because && binds tighter than ||, this is true when ParentNodes has at least one
		        // element, or else when both names are non-empty. For example, ParentNodes = {"x"}
		        // with both names null gives true, while ParentNodes empty with ParentFieldName
		        // "A" and ChildFieldName "" gives false.
		        return this.ParentNodes != null && this.ParentNodes.Length != 0 || !string.IsNullOrEmpty(this.ParentFieldName) && !string.IsNullOrEmpty(this.ChildFieldName);
            }
        }
        
        internal bool RequiredForUpdate 
        {
            get 
            {
		        return this.requiredForUpdate;
            }
            set 
            {
		        this.requiredForUpdate = value;
            }
        }
        
        /// <summary>
        /// These are declared public, but the class itself is internal, so they are reachable only
        /// inside the assembly, like the internal properties above.
        /// </summary>
        public string ArrayObject 
        {
            get 
            {
                return this.arrayObject;
            }
            set 
            {
                this.arrayObject = value;
            }
        }
        
        public bool IsCustomField 
        {
            get 
            {
                return this.isCustomField;
            }
            set 
            {
                this.isCustomField = value;
            }
        }
        
        /// <summary>
        /// Nothing links this to IsCustomField; either can be set without the other.
        /// </summary>
        public string CustomFieldId 
        {
            get 
            {
                return this.customFieldId;
            }
            set 
            {
                this.customFieldId = value;
            }
        }
        
        public string RequiredQueryParameter 
        {
            get 
            {
                return this.requiredQueryParameter;
            }
            set 
            {
                this.requiredQueryParameter = value;
            }
        }
        
        public bool SurrogateKey 
        {
            get 
            {
                return this.surrogateKey;
            }
            set 
            {
                this.surrogateKey = value;
            }
        }
        
        /// <summary>
        /// There is no fallback to ApiName, so this returns null until set explicitly.
        /// </summary>
        public string DmlApiName 
        {
            get 
            {
                return this.dmlApiName;
            }
            set 
            {
                this.dmlApiName = value;
            }
        }
        
        public bool IsParentId 
        {
            get 
            {
                return this.isParentId;
            }
            set 
            {
                this.isParentId = value;
            }
        }
        
        /// <summary>
        /// Defaults to false when never assigned.
        /// </summary>
        public bool NotNullOnCreate 
        {
            get 
            {
                return this.notNullOnCreate;
            }
            set 
            {
                this.notNullOnCreate = value;
            }
        }
    }
}
