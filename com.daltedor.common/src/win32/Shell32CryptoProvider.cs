/*
 * Two ICryptoProvider implementations that pass string encryption and decryption to
 * Shell32Wrapper's CryptProtectData and CryptUnprotectData. They differ only in the boolean passed
 * to those calls: false in Shell32CryptoProvider and true in Shell32CryptoProviderWithEntropy.
 * Each method first calls Shell32Wrapper.getInstance and then makes the static call.
 */
using System;
using java.awt;
using java.lang;
using String = System.String;
using com.daltedor.utils;
using ca.beq.util.win32.registry;
using ca.beq.util.win32;
namespace com.daltedor.common.win32
{
    public class Shell32CryptoProvider : object, ICryptoProvider
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(5)]
        public Shell32CryptoProvider()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(9)]
        public virtual string decrypt(string val)
        {
            // getInstance is called before the static call and its return value is discarded; the
            // same pattern repeats in every method here.
            Shell32Wrapper.getInstance();
            return Shell32Wrapper.CryptUnprotectData(val, false);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(14)]
        public virtual string encrypt(string val)
        {
            Shell32Wrapper.getInstance();
            return Shell32Wrapper.CryptProtectData(val, false);
        }
    }
    /// <summary>
    /// Identical to Shell32CryptoProvider except that every call passes true instead of false to
    /// Shell32Wrapper.
    /// </summary>
    public class Shell32CryptoProviderWithEntropy : object, ICryptoProvider
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(5)]
        public Shell32CryptoProviderWithEntropy()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(9)]
        public virtual string decrypt(string val)
        {
            Shell32Wrapper.getInstance();
            return Shell32Wrapper.CryptUnprotectData(val, true);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(14)]
        public virtual string encrypt(string val)
        {
            Shell32Wrapper.getInstance();
            return Shell32Wrapper.CryptProtectData(val, true);
        }
    }

}
