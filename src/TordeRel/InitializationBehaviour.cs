using System.Collections;
using TordeRel.Coroutines.CustomCoroutines;
using UnityEngine;

namespace TordeRel
{
	/// <summary>
	/// A service of the game: registered on Awake, initialized once AwakeEx, which may wait for
	/// other services, has finished; the Ex methods run only once it is initialized.
	/// </summary>
	public abstract class InitializationBehaviour : MonoBehaviour, IDependencyObject
	{
		public bool isInitialized { get; private set; }

		private bool isEnabledByUnity;

		public event System.Action<IDependencyObject> Changed;

		private void Awake()
		{
			ServiceRegistry.Register(GetType(), this);
			StartCoroutine(Initialize());
		}

		private IEnumerable Initialize()
		{
			yield return AwakeEx();
			isInitialized = true;
			if (isEnabledByUnity)
			{
				OnEnableEx();
			}
		}

		private void OnEnable()
		{
			isEnabledByUnity = true;
			if (isInitialized)
			{
				OnEnableEx();
			}
		}

		private void OnDisable()
		{
			isEnabledByUnity = false;
			if (isInitialized)
			{
				OnDisableEx();
			}
		}

		private void OnDestroy()
		{
			OnDestroyEx();
		}

		protected virtual IEnumerable AwakeEx()
		{
			yield break;
		}

		protected virtual void OnEnableEx()
		{
		}

		protected virtual void OnDisableEx()
		{
		}

		protected virtual void OnDestroyEx()
		{
		}

		/// <summary>
		/// Gives the service at once; the routine ends when that service is initialized.
		/// </summary>
		protected IEnumerable GetService<T>(out T service)
		{
			service = ServiceRegistry.Get<T>();
			return WaitForInitialization(service as InitializationBehaviour);
		}

		private static IEnumerable WaitForInitialization(InitializationBehaviour service)
		{
			while (service != null && !service.isInitialized)
			{
				yield return null;
			}
		}

		protected IEnumerable WaitAll(params IEnumerable[] routines)
		{
			foreach (IEnumerable routine in routines)
			{
				yield return routine;
			}
		}

		public CoroutineEx StartCoroutine(IEnumerable routine)
		{
			return new CoroutineEx(this, routine);
		}

		protected void SetChanged()
		{
			if (this.Changed != null)
			{
				this.Changed(this);
			}
		}
	}
}
