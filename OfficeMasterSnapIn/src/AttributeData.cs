/*
 * Holds one attribute's data: a name, three description strings, a global default value, a default
 * value and an integer Flag made from bit constants. The constructor sets every string to empty
 * and Flag to ATTR_FLAG_NONE, so a new instance returns no null until a caller assigns one. The
 * properties read and write the protected fields directly, with no checks or conversion.
 */
namespace Microsoft.ManagementConsole.OfficeMaster
{
    using System.DirectoryServices.Protocols;

    // ####################################
    // Attributeklasse
    // ####################################
    internal class AttributeData
    {
        /// <summary>
        /// Each constant is a distinct power of two, so they combine with |. For example,
        /// ATTR_FLAG_USER | ATTR_FLAG_GLOBAL is 1 + 4 = 5, and ATTR_FLAG_NONE (0) means no bit is
        /// set.
        /// </summary>
        public int      ATTR_FLAG_NONE      = ( 0 );
        public int      ATTR_FLAG_USER      = ( 1 << 0 );
        public int      ATTR_FLAG_CONNECTOR = ( 1 << 1 );
        public int      ATTR_FLAG_GLOBAL    = ( 1 << 2 );

        // Declaration of member variables
        protected string   m_Name;
        protected string   m_Description;
        protected string   m_GermanDescription;
        protected string   m_EnglishDescription;
        protected string   m_GlobalDefaultValue;
        protected string   m_DefaultValue;

        /// <summary>
        /// The field holds any combination of the ATTR_FLAG bits. Test one bit with (Flag &amp;
        /// ATTR_FLAG_CONNECTOR) != 0.
        /// </summary>
        protected int      m_Flag;

        //-----------------------------------------------------------
        // Public constructor
        public AttributeData()
        {
            m_Name = "";
            m_Description = "";
            m_GermanDescription = "";
            m_EnglishDescription = "";
            m_GlobalDefaultValue = "";
            m_DefaultValue =  "";

            m_Flag = ATTR_FLAG_NONE;
        }

        //-----------------------------------------------------------
        // Properties
        //       public

        public string Name
        {
            get { return( m_Name ); }
            set { m_Name = value; } 
        }

        public string Description
        {
            get { return( m_Description ); }
            set { m_Description = value; } 
        }

        public string GermanDescription
        {
            get { return( m_GermanDescription ); }
            set { m_GermanDescription = value; } 
        }

        public string EnglishDescription
        {
            get { return( m_EnglishDescription ); }
            set { m_EnglishDescription = value; } 
        }

        public string GlobalDefaultValue
        {
            get { return( m_GlobalDefaultValue ); }
            set { m_GlobalDefaultValue = value; } 
        }

        public string DefaultValue
        {
            get { return( m_DefaultValue ); }
            set { m_DefaultValue = value; } 
        }

        /// <summary>
        /// The setter stores any int as given, including bits outside the three defined flags.
        /// </summary>
        public int Flag
        {
            get { return( m_Flag ); }
            set { m_Flag = value; } 
        }
    }
}
