/*
 * String-to-string encrypt and decrypt pair; implementations choose the cipher.
 */
namespace com.daltedor.common
{
    using global::System;

    public interface ICryptoProvider
    {
        
        string encrypt(string str);
        
        string decrypt(string str);
    }
}
