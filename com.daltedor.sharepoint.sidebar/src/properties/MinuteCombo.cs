/*
 * Minute picker built on TimePartCombo, which calls Init to fill the choices.
 */
namespace com.daltedor.sharepoint.sidebar.properties
{
    using global::IKVM.Attributes;
    using global::ikvm.@internal;
    using global::org.eclipse.swt.widgets;
    
    
    public class MinuteCombo : TimePartCombo
    {
        
        [LineNumberTable(new byte[] {
                159, 140, 98, 108})]
        public MinuteCombo(Composite parent, int style, int initVal) : 
                base(parent, style, initVal) {
        }
        
        [LineNumberTable(new byte[] {
                159, 139, 98, 101, 40, 138})]
        protected internal override void Init() {
            // Appends 0, 5, … 55, twelve entries in all. The value 60 is excluded, and minutes
            // between the steps are not offered.
            for (int i = 0; (i < 60); i = (i + 5)) {
                this.Append(i);
            }
        }
    }
}
