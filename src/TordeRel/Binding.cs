/*
 * The plain IBinding: Data holds whatever was last set, default T before that.
 */
namespace TordeRel
{
	public class Binding<T> : IBinding<T>
	{
		public T Data { get; set; }
	}
}
