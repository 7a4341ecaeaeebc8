using System;
using System.Collections.Generic;

namespace TordeRel
{
	/// <summary>
	/// The game's services by type: each InitializationBehaviour under its own type, others under an
	/// interface.
	/// </summary>
	public static class ServiceRegistry
	{
		private static readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

		public static void Register<T>(T service)
		{
			Register(typeof(T), service);
		}

		public static void Register(Type type, object service)
		{
			services[type] = service;
		}

		public static T Get<T>()
		{
			object service;
			return services.TryGetValue(typeof(T), out service) ? (T)service : default(T);
		}

		public static void Clear()
		{
			services.Clear();
		}
	}
}
