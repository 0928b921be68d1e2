/*
 * Holds one lookup setting as plain get/set properties over private backing fields, with no
 * validation, defaults or derived values, so whatever a caller assigns is stored and returned
 * unchanged.
 */
namespace CALTAVIA.Entity {
    using System;
    
    
    /// <summary>
    /// Under serializers that honour this attribute, the private field names rather than the
    /// property names define the stored shape, so renaming a backing field can break
    /// round-tripping.
    /// </summary>
    [System.SerializableAttribute()]
    public class T_L_Dictionary {
        
        private string _DictionaryId;
        
        private string _Key;
        
        private string _Value;
        
        private int _Type;
        
        private string _Remark;
        
        /// <summary>
        /// Nothing sets this automatically, so an instance that never assigns it keeps
        /// DateTime.MinValue.
        /// </summary>
        private System.DateTime _CreateTime;
        
        public string DictionaryId {
            get {
                return this._DictionaryId;
            }
            set {
                this._DictionaryId = value;
            }
        }
        
        public string Key {
            get {
                return this._Key;
            }
            set {
                this._Key = value;
            }
        }
        
        public string Value {
            get {
                return this._Value;
            }
            set {
                this._Value = value;
            }
        }
        
        public int Type {
            get {
                return this._Type;
            }
            set {
                this._Type = value;
            }
        }
        
        public string Remark {
            get {
                return this._Remark;
            }
            set {
                this._Remark = value;
            }
        }
        
        public System.DateTime CreateTime {
            get {
                return this._CreateTime;
            }
            set {
                this._CreateTime = value;
            }
        }
    }
}
