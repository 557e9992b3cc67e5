namespace ElraTia.Rendering {
	/// <summary>
	/// Базовый класс для прорисовки элемента.
	/// </summary>
	class CheckBoxItemPainter {
		/// <summary>
		/// Default draws nothing, so entries stay blank unless a subclass overrides this.
		/// </summary>
		public virtual void Paint(CheckBoxItemRenderEventArgs e) {
		}

	}
}
