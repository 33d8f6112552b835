/*
 * Holds feature codes with their RSA key strings, and the fixed sets of license types and statuses
 * that license checks compare by reference.
 */
using com.daltedor.utils;
using com.daltedor.utils.log;


namespace com.daltedor.license
{
    public class LicAdmin
    {

        public LicAdmin()
        {
        }


        public static readonly string VMW4J2EE_FEATURE_CODE =   "daltedor4javaeeEnterprise";
        /// <summary>
        /// Public key in the XML form that RSACryptoServiceProvider.FromXmlString reads;
        /// LicenseCheck verifies every license block against it, whatever feature the block names.
        /// </summary>
        public static readonly string VMW4J2EE_FEATURE_PBKEY =  "<RSAKeyValue><Modulus>vqYNt5bbdd9S3ve7KyfJLdM+7t0QiRKAFc5po2DxRtp32zoGPMGy1PdjAGMBX4Radp0fjo9vhZ0ex1z75qXI0Si/WDA2+FacawQZgKa4+Nj50UCQPUn8WHwEsi3ebWvAZ69/p8sAzjFkzDttqQhHe8RQuzouysNFreAm/Kl56DE=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";

        public static readonly string CUSTDEV_FEATURE_CODE =   "custdev";
        public static readonly string CUSTDEV_FEATURE_PBKEY =  "<RSAKeyValue><Modulus>pVHdhgXkwPQS/puqeEUek9SXs8R821IuVPUvJCsHj6HJ0X1avJZO/g0tXtCMvMb/lMLoxaUvUXq5zsRdJMxxWoQEdwiDKOkbaSFIxx8MR4utNrpw4GEuSi2pN7gRB2rVx6HFIf6dH9g66oSC18NsWvw+wc6Pu3wsEnGC2W1bR0k=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";
        public static readonly string CUSTDEV_FEATURE_PRKEY =  "RSA_PRIVATE_KEY_PLACEHOLDER";


    }


    public class LicenseType
    {
        public static readonly LicenseType Evaluation = new LicenseType();
        public static readonly LicenseType Enterprise = new LicenseType();

        /// <summary>
        /// The private constructor limits instances to the static fields, so comparing by reference
        /// is enough to tell them apart.
        /// </summary>
        private LicenseType()
        {
        }
    }

    public class LicenseStatus
    {
        private LicenseStatus()
        {
        }
        /// <summary>
        /// Invalid has no initializer and so is null, which means a status that was never set
        /// compares equal to it.
        /// </summary>
        public static readonly LicenseStatus Invalid;
        public static readonly LicenseStatus Ok = new LicenseStatus();
        public static readonly LicenseStatus Expired = new LicenseStatus();
        public static readonly LicenseStatus MissingDependency = new LicenseStatus();
    }
}
