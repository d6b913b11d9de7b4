/*
 * Toggles automatic scaling of images in an HTML editor whose view factory is a
 * SolrivikHtmlFactory. Each call flips a flag held by the action and passes it to the factory. It
 * then walks the current view tree to set the flag on existing image views, and finally attaches
 * or detaches a mouse handler. While the handler is attached, hovering over an image shows its
 * zoom icon and a hand cursor, and pressing on it flips that image's own scale mode.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using cytanor.html.views;
using IKVM;
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt;
using java.awt.@event;
using java.lang;
using javax.swing;
using javax.swing.border;
using javax.swing.text;
using Object = java.lang.Object;

namespace cytanor.html.actions
{
	[Serializable]
	public class SetAutoScaleAction : SolrivikHtmlAction
	{
		[HideFromJava]
		protected SetAutoScaleAction(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
		[LineNumberTable(new byte[]
		{
			159, 122, 66, 108, 105, 105, 148, 232,
			59, 231, 72
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void updateViews(View root)
		{
			// Recurses depth first. The children of an ImageView are not visited, and views of
			// other types are searched for nested images.
			for (int i = 0; i < root.getViewCount(); i++)
			{
				View view = root.getView(i);
				if (view is ImageView)
				{
					((ImageView)view).setAutoScaleMode(this.enabled);
				}
				else
				{
					this.updateViews(view);
				}
			}
		}
		[LineNumberTable(new byte[]
		{
			159, 132, 66, 106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SetAutoScaleAction(string nm) : base(nm)
		{
		}
		[LineNumberTable(new byte[]
		{
			159, 130, 130, 105, 103, 109, 108, 115,
			104, 109, 121, 105, 104, 104, 104, 99,
			126, 106, 105, 110, 227, 60, 233, 74
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void actionPerformed(ActionEvent e)
		{
			JEditorPane htmlEditor = base.getHtmlEditor(e);
			if (htmlEditor != null)
			{
				ViewFactory viewFactory = htmlEditor.getEditorKit().getViewFactory();
				if (viewFactory is SolrivikHtmlFactory)
				{
					// The flag alternates on each call and starts false, so the first use turns
					// scaling on.
					this.enabled = !this.enabled;
					SolrivikHtmlFactory solrivikHtmlFactory = (SolrivikHtmlFactory)viewFactory;
					solrivikHtmlFactory.setAutoScaleImages(this.enabled);
					// Starts at the first child of the root view, so image views that already
					// exist get the new setting too.
					this.updateViews(htmlEditor.getUI().getRootView(htmlEditor).getView(0));
					if (this.enabled)
					{
						// One object serves as both mouse listener and motion listener, so
						// hovering and clicking work on the same editor.
						SetAutoScaleAction.ImageScaleHandler imageScaleHandler = new SetAutoScaleAction.ImageScaleHandler(htmlEditor);
						htmlEditor.addMouseListener(imageScaleHandler);
						htmlEditor.addMouseMotionListener(imageScaleHandler);
					}
					else
					{
						// Only the first ImageScaleHandler found is removed, from both listener
						// lists, and the loop stops there.
						java.awt.@event.MouseListener[] mouseListeners = htmlEditor.getMouseListeners();
						int i = 0;
						int num = mouseListeners.Length;
						while (i < num)
						{
							java.awt.@event.MouseListener mouseListener = mouseListeners[i];
							if (mouseListener is SetAutoScaleAction.ImageScaleHandler)
							{
								htmlEditor.removeMouseListener(mouseListener);
								htmlEditor.removeMouseMotionListener((SetAutoScaleAction.ImageScaleHandler)mouseListener);
								break;
							}
							i++;
						}
					}
				}
			}
		}
		private const long serialVersionUID = 1L;
		private bool enabled;
		/// <summary>
		/// Keeps the editor it was attached to and a weak reference to the last hovered image. The
		/// weak reference does not keep that view from being collected.
		/// </summary>
		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal class ImageScaleHandler : MouseAdapter
		{
			[LineNumberTable(new byte[]
			{
				159, 117, 162, 105, 104
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public ImageScaleHandler(JEditorPane editor)
			{
				this.editor = editor;
			}
			[LineNumberTable(new byte[]
			{
				159, 114, 98, 158, 127, 2, 168, 109,
				100, 110, 100, 116, 212, 127, 8, 115,
				174
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private ImageView getImage(Point pt)
			{
				// Only the first child of the root view is searched, and only when it is a BoxView
				// over a SolrivikHtmlDocument.
				View view = this.editor.getUI().getRootView(this.editor).getView(0);
				// Any other document or view type gives null, and the handler then does nothing.
				if (this.editor.getDocument() is SolrivikHtmlDocument && view is cytanor.html.views.BoxView)
				{
					cytanor.html.views.BoxView boxView = (cytanor.html.views.BoxView)view;
					Border border = this.editor.getBorder();
					if (border != null)
					{
						Insets borderInsets = border.getBorderInsets(this.editor);
						if (borderInsets != null)
						{
							// The point is shifted by the border's left and top insets before hit
							// testing. With a left inset of 4 and a top inset of 2, a press at
							// (10, 10) is tested at (6, 8).
							pt.x -= borderInsets.left;
							pt.y -= borderInsets.top;
						}
					}
					// The hit test uses a rectangle at the origin, sized to the box view's outer
					// width and height.
					ViewPositionInfo positionInfo = ((cytanor.html.views.BoxView)view).getViewForPosition(pt, new Rectangle(0, 0, boxView.getOuterWidth(), boxView.getOuterHeight()));
					if (positionInfo != null && positionInfo.getView() is ImageView)
					{
						return (ImageView)positionInfo.getView();
					}
				}
				return null;
			}
			[LineNumberTable(new byte[]
			{
				159, 107, 98, 110, 100, 149
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void mousePressed(MouseEvent e)
			{
				ImageView image = this.getImage(e.getPoint());
				if (image != null)
				{
					image.setAutoScaleMode(!image.isAutoScaleMode());
				}
			}
			[LineNumberTable(new byte[]
			{
				159, 104, 66, 110, 125, 101, 130, 100,
				136, 100, 109, 104, 149, 147
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void mouseMoved(MouseEvent e)
			{
				ImageView image = this.getImage(e.getPoint());
				ImageView imageView = (this.recentImage == null) ? null : ((ImageView)this.recentImage.get());
				// Moving within the same image, or between two spots with no image, changes
				// nothing.
				if (imageView == image)
				{
					return;
				}
				if (imageView != null)
				{
					// The icon of the previously hovered image is hidden before another image is
					// marked.
					imageView.setZoomIconVisible(false);
				}
				if (image != null)
				{
					this.recentImage = new java.lang.@ref.WeakReference(image);
					image.setZoomIconVisible(true);
					// The hand cursor shows that the image can be
					// clicked.
					this.editor.setCursor(Cursor.getPredefinedCursor(Cursor.HAND_CURSOR));
					return;
				}
				// recentImage is reset when the pointer leaves an image, so coming back to the
				// same image later shows its icon again.
				this.recentImage = null;
				this.editor.setCursor(Cursor.getDefaultCursor());
			}
			private JEditorPane editor;
			[IKVM.Attributes.Signature("Ljava/lang/ref/WeakReference<Lcom/solrivik/html/views/ImageView;>;")]
			private java.lang.@ref.WeakReference recentImage;
		}
	}
}
