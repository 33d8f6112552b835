namespace com.daltedor.utils
{
	public delegate TResult Functor<TResult>();

	public delegate TResult Functor<T, TResult>(T arg);
}
