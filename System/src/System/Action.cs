/*
 * Declares, in namespace System, void delegates taking zero, two, three or four parameters, each
 * contravariant.
 */
namespace System
{
	public delegate void Action();

    public delegate void Action<in T1, in T2>(T1 arg1, T2 arg2);

    public delegate void Action<in T1, in T2, in T3>(T1 arg1, T2 arg2, T3 arg3);

    public delegate void Action<in T1, in T2, in T3, in T4>(T1 arg1, T2 arg2, T3 arg3, T4 arg4);
}
