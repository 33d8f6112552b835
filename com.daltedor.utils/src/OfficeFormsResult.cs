/*
 * Holds an HTTP status, a data array and a saveForcefully flag as read-only fields. The
 * two-argument constructor sets the flag to false, and a null data array becomes an empty one.
 */
namespace com.daltedor.utils
{
    public class OfficeFormsResult
    {
        public readonly bool saveForcefully;
        public readonly int httpStatus;
        public readonly string[] data;

        public OfficeFormsResult(int httpStatus, string[] data)
            : this(httpStatus, data, false)
        {
        }

        public OfficeFormsResult(int httpStatus, string[] data, bool saveForcefully)
        {
            this.httpStatus = httpStatus;
            this.data = data ?? new string[] {};
            this.saveForcefully = saveForcefully;
        }

        public override string ToString()
        {
            return string.Format("Status: {0}, Data: {1}", httpStatus, data == null ? "null" : string.Join(",", data));
        }
    }
}
