/*
 * Base for scene resources that own Direct2D and DirectWrite objects. Subclasses create them in
 * OnInitialize and register them with Add. Release disposes everything registered and drops
 * Updated subscribers. Initialize releases first, so calling it again rebuilds the set instead of
 * keeping the old one. Dispose releases once, guarded by IsDisposed.
 */
using System;
using Garvanex.Infrastructure.Utililities;
using SharpDX.Direct2D1;
using SharpDX.DirectWrite;
using Factory = SharpDX.DirectWrite.Factory;

namespace Garvanex.D2D
{
	/// <summary>
	/// 各種シーンリソースの基底クラスです。
	/// </summary>
	public class Resources : ISceneResources, IDisposable
	{
		public bool IsDisposed
		{
			get;
			private set;
		}

		public bool IsInitialized
		{
			get;
			private set;
		}

		/// <summary>
		/// 破棄します。
		/// </summary>
		public void Dispose()
		{
			Dispose( true );
			GC.SuppressFinalize( this );
		}

		/// <summary>
		/// 初期化します。
		/// </summary>
		public void Initialize( RenderTarget renderTarget, Factory directWriteFactory )
		{
			Release();
			OnInitialize( renderTarget, directWriteFactory );
			IsInitialized = true;
		}

		/// <summary>
		/// 解放します。
		/// </summary>
		public void Release()
		{
			// OnRelease runs before the collection is disposed, so overrides can still reach
			// registered objects.
			OnRelease();
			_disposableResources.DisposeAndClear();
			IsInitialized = false;
		}

		/// <summary>
		/// リソース更新時に発生します。
		/// </summary>
		public event EventHandler Updated;

		/// <summary>
		/// 初期化時に呼ばれます。
		/// </summary>
		protected virtual void OnInitialize( RenderTarget renderTarget, Factory directWriteFactory )
		{
		}

		/// <summary>
		/// 解放時に呼ばれます。
		/// </summary>
		protected virtual void OnRelease()
		{
			// Because subscribers are cleared here, handlers attached before a re-initialize must
			// subscribe again.
			Updated = null;
		}

		/// <summary>
		/// リソース更新時に発生するイベントを発生させます。
		/// </summary>
		protected virtual void OnUpdated()
		{
			var handler = Updated;
			if( handler != null )
			{
				handler( this, EventArgs.Empty );
			}
		}

		/// <summary>
		/// DirectX の解放処理の実装です。
		/// </summary>
		protected virtual void Dispose( bool isDisposing )
		{
			if( IsDisposed )
			{
				return;
			}
			if( isDisposing )
			{
				Release();
			}

			IsDisposed = true;
		}

		/// <summary>
		/// コレクションに登録し、管理対象とします。
		/// </summary>
		protected void Add( IDisposable disposable )
		{
			_disposableResources.Add( disposable );
		}

		// デストラクタ
		~Resources()
		{
			// The finalizer passes false, so registered resources are not released on this path,
			// only IsDisposed is set.
			Dispose( false );
		}

		#region private 変数
		/// <summary>
		/// リソース群
		/// </summary>
		private readonly DisposableCollection _disposableResources = new DisposableCollection();
		#endregion
	}
}
