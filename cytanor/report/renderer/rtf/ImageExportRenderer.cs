/*
 * Supplies the shared state for an RTF export graphics surface: a current index, a render state,
 * an enabled flag and a lazily built EMF encoder, while subclasses provide image rendering,
 * graphics creation and error drawing. The encoder follows a fixed cycle. SetEncoderSize may set
 * its size first, GetEncoder creates it on first use, and DrawEncodedImage writes its bytes into
 * the RTF file and then drops it so the next cycle starts empty.
 */
namespace cytanor.report.renderer.rtf{
	public abstract class ImageExportRenderer : global::java.lang.Object, global::cytanor.report.renderer.doc.IGraphicsSurface{
		private int currentIndex;
		private RenderState renderState;
		private bool enabled;
		private global::cytanor.report.encode.EmfEncoder encoder;
		private int encoderWidth;
		private int encoderHeight;

		public abstract byte[] RenderImage(global::java.awt.Image image, byte[] bs, string text, global::java.awt.Rectangle sourceRect, global::java.awt.Rectangle destRect, global::cytanor.report.renderer.doc.BoxStyle destination, string formatID, string anchorName, string hotAnchorURL);

		public abstract global::java.awt.Graphics2D CreateGraphics(int x, int y, int width, int height, global::cytanor.report.renderer.doc.BoxStyle destination, string anchorName, string hotAnchorURL);

		public abstract void DrawError(global::java.awt.Graphics2D graphics2d, global::java.lang.Exception exception);

		/// <summary>
		/// Throws unless a subclass overrides it; the same holds for GetImageCount and
		/// GetHeightLimit.
		/// </summary>
		internal virtual PageTarget GetPage(){
			throw new global::java.lang.UnsupportedOperationException();
		}

		protected internal virtual RenderState GetRenderState(){
			return renderState;
		}

		protected internal virtual bool IsEnabled(){
			return enabled;
		}

		internal virtual void ResetEncoder(){
			encoder = null;
		}

		internal ImageExportRenderer(){
			renderState = new RenderState();
			enabled = true;
		}

		protected internal virtual void SetEnabled(bool value){
			enabled = value;
		}

		internal virtual void OnPageStart(){
		}

		protected internal virtual int GetCurrentIndex(){
			return currentIndex;
		}

		internal virtual void SetCurrentIndex(int index){
			currentIndex = index;
		}

		protected internal virtual void ResetCurrentIndex(){
			// -1 stands for no current index.
			currentIndex = -1;
		}

		protected internal virtual void OnPageEnd(){
		}

		protected internal virtual int GetImageCount(){
			throw new global::java.lang.UnsupportedOperationException();
		}

		protected internal virtual int GetHeightLimit(){
			throw new global::java.lang.UnsupportedOperationException();
		}

		internal virtual global::cytanor.report.encode.EmfEncoder GetEncoder(){
			if(encoder == null){
				// A zero width or height falls back to 8000; the stored size is read only here, so
				// SetEncoderSize has no effect on an encoder that already exists until it is
				// reset.
				var width = encoderWidth == 0 ? 8000 : encoderWidth;
				var height = encoderHeight == 0 ? 8000 : encoderHeight;
				encoder = new global::cytanor.report.encode.EmfEncoder(width, height, false);
			}
			return encoder;
		}

		internal virtual void SetEncoderSize(int width, int height){
			encoderWidth = width;
			encoderHeight = height;
		}

		internal virtual void DrawEncodedImage(RtfDocumentWriter gr, float x, float y){
			// Does nothing if no encoder was requested since the last reset.
			if(encoder != null){
				var width = encoder.GetPageWidth();
				var height = encoder.GetPageHeight();
				var option1 = 0;
				var flag = 0;
				var option2 = 0;
				var option3 = 0;
				var option4 = 0;
				var option5 = 0;
				var option6 = 0;
				var data = encoder.ToBytes();
				// x and y are truncated to int, multiplied by 15 and shifted by the writer's
				// margins, e.g. x = 10.7 gives 150 plus the left margin.
				gr.FileBuilder().WriteImage(data, global::IKVM.Runtime.ByteCodeHelper.f2i(x) * 15 + gr.GetLeftMargin(), global::IKVM.Runtime.ByteCodeHelper.f2i(y) * 15 + gr.GetTopMargin(), width, height, option1, flag != 0, option2, option3, option4, option5, option6);
				// Dropping the encoder makes the next GetEncoder call build a new, empty one.
				ResetEncoder();
			}
		}
	}
}
