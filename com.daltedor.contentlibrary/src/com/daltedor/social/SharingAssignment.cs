using com.daltedor.utils;

namespace com.daltedor.social
{
    /// <summary>
    /// Default implementation of ISharingAssignment interface
    /// </summary>
    public class SharingAssignment : ISharingAssignment
    {
        #region Private fields

        private IProperties m_Properties;

        private int m_PrincipalType;

        private int m_IdType;

        private string m_Id;

        private string m_Title;

        private int m_Access;

        private string m_CustomAccessLevel;

        #endregion

        #region Construtors

        /// <summary>
        /// Creates a sharing for a user with either the login name or the email.
        /// </summary>
        /// <param name="id">The id of the principal</param>
        /// <param name="idType">The type of the id ( UserIdType_LoginName or UserIdType_Email )</param>
        /// <param name="principalType">The type of the principal</param>
        /// <param name="access">The desired access</param>
        public SharingAssignment(string id, int idType, int principalType, int access)
            : this(id, idType, principalType, access, null, null)
        {
        }

        /// <summary>
        /// Creates a sharing for a user with either the login name or the email and title.
        /// </summary>
        /// <param name="id">The id of the principal</param>
        /// <param name="idType">The type of the id ( UserIdType_LoginName or UserIdType_Email )</param>
        /// <param name="principalType">The type of the principal</param>
        /// <param name="access">The desired access</param>
        /// <param name="title">The title</param>
        public SharingAssignment(string id, int idType, int principalType, int access, string title, string customAccessLevel)
            : this(id, idType, principalType, access, title, customAccessLevel, null)
        {

        }
       
        /// <summary>
        /// Creates a sharing for a user with either the login name or the email and title.
        /// </summary>
        /// <param name="id">The id of the principal</param>
        /// <param name="idType">The type of the id ( UserIdType_LoginName or UserIdType_Email )</param>
        /// <param name="principalType">The type of the principal</param>
        /// <param name="access">The desired access</param>
        /// <param name="title">The title</param>
        public SharingAssignment(string id, int idType, int principalType, int access, string title, string customAccessLevel, IProperties properties)
        {
            // No value is checked here, so id, title and customAccessLevel may be null; the
            // shorter constructors pass null for title, custom access level and properties.
            this.Id = id;
            this.IdType = idType;
            this.PrincipalType = principalType;
            this.Access = access;
            this.CustomAccessLevel = customAccessLevel;
            // Properties is always a new PropertyBag, so it is never null, even when no properties
            // are given.
            Properties = new PropertyBag();
            if (properties != null)
                Properties.addPropertySource(properties);
            this.Title = title;
        }

        #endregion

        #region ISharingAssignment Members

        public IProperties Properties
        {
            get { return m_Properties; }
            // Only the constructor assigns the bag, so the instance can change but cannot be
            // replaced.
            private set { m_Properties = value; }
        }


        public int PrincipalType
        {
            get { return m_PrincipalType; }
            private set { m_PrincipalType = value; }
        }

        /// <summary>
        /// Tells how Id is to be read, as a login name or as an email.
        /// </summary>
        public int IdType
        {
            get { return m_IdType; }
           private set { m_IdType = value; }
        }

        public string Id 
        { 
            get { return m_Id; }
            private set { m_Id = value;}
        }

        /// <summary>
        /// Title and Access are the only members that can change after construction; the others are
        /// set only by the constructor.
        /// </summary>
        public string Title 
        { 
            get{ return m_Title;} 
            set { m_Title = value;}
        }

        public int Access
        {
            get { return m_Access; }
            set { m_Access = value; }
        }

        public string CustomAccessLevel
        {
            get { return m_CustomAccessLevel; }
            private set { m_CustomAccessLevel = value; }
        }



        #endregion
    }
}
