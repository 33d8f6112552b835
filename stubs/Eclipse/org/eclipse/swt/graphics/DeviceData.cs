// Stand-in for org.eclipse.swt.graphics.DeviceData (creation options of a Device).
namespace org.eclipse.swt.graphics
{
    public class DeviceData : java.lang.Object
    {
        public bool tracking;
        public object[] objects;
    }
}
