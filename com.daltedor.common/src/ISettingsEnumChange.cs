/*
 * Change callback that is generic in a type T bounded by ISettingsEnum; changed receives a T and
 * is declared to throw any Throwable.
 */
namespace com.daltedor.common
{
    using global::com.daltedor.settings;

    using global::java.lang;

    [global::IKVM.Attributes.Signature("<T::Lcom/daltedor/settings/ISettingsEnum;>Ljava/lang/Object;")]
    public interface ISettingsEnumChange
    {
        
        [global::IKVM.Attributes.Throws(new string[] { "java.lang.Throwable" })]
        [global::IKVM.Attributes.Signature("(TT;)V")]
        void changed(ISettingsEnum ise);
    }
}
