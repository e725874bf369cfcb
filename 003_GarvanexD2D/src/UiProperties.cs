namespace Garvanex.D2D
{
    using System;

    /// <summary>The ui properties updated.</summary>
    public abstract class UiProperties<T> : IUiProperties where T : IUiPropertiesProvider
    {
        /// <summary>Initializes a new instance of the <see cref="UiProperties{T}"/> class.</summary>
        /// <param name="owner">The owner.</param>
        protected UiProperties(T owner)
        {
            this.Owner = owner;
        }

        /// <summary>Gets the owner.</summary>
        [System.ComponentModel.Browsable(false)]
        public T Owner { get; private set; }

        /// <summary>
        /// Explicit interface member exposing the typed owner as the untyped provider; hidden from
        /// the property grid.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        IUiPropertiesProvider IUiProperties.Owner => Owner;

        public event EventHandler Updated;

        public void RaiseUpdated()
        {
            this.OnUpdated();
        }

        /// <summary>The on updated.</summary>
        protected virtual void OnUpdated()
        {
            // The handler is copied to a local first so a subscriber removed on another thread
            // between the null check and the call cannot cause a null reference.
            EventHandler handler = this.Updated;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
