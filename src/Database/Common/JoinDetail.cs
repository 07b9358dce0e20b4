using System.Collections.Generic;

namespace Database.Common
{
    /// <summary>
    /// Wraps a single key name; the parameterless constructor leaves the name null.
    /// </summary>
    public class Key
    {
        private string _key;

        /// <summary>
        /// Initializes a new instance of the <see cref="Key"/> class.
        /// </summary>
        public Key()
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Key"/> class.
        /// </summary>
        /// <param name="keyName">Name of the key.</param>
        public Key(string keyName)
        {
            _key = keyName;
        }

        /// <summary>
        /// Gets or sets the name of the key.
        /// </summary>
        /// <value>The name of the key.</value>
        public string KeyName
        {
            get { return _key; }
            set { _key = value; }
        }


    }

    /// <summary>
    /// Key Pair
    /// </summary>
    public class ForeignKey
    {
        /// <summary>
        /// Both keys are created up front so SourceKey and TargetKey never dereference null, even
        /// with the parameterless constructor.
        /// </summary>
        private Key _sourceKey = new Key();
        private Key _targetKey = new Key();

        public ForeignKey()
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ForeignKey"/> class.
        /// </summary>
        public ForeignKey(string sourceKey, string targetKey)
        {
            // Assigns into the keys made at field initialisation rather than replacing them.
            _sourceKey.KeyName = sourceKey;
            _targetKey.KeyName = targetKey;
        }

        /// <summary>
        /// Gets or sets the source key.
        /// </summary>
        /// <value>The source key.</value>
        public string SourceKey
        {
            get
            {
                return _sourceKey.KeyName;
            }
            set
            {
                _sourceKey.KeyName = value;
            }
        }

        /// <summary>
        /// Gets or sets the target key.
        /// </summary>
        /// <value>The target key.</value>
        public string TargetKey
        {
            get
            {
                return _targetKey.KeyName;
            }
            set
            {
                _targetKey.KeyName = value;
            }
        }

    }

    /// <summary>
    /// Ordered list of foreign key pairs; duplicates are allowed.
    /// </summary>
    public class ForeignKeyList : List<ForeignKey>
    {
        public ForeignKeyList() { }
    }
}
