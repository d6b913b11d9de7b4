/*
 * Runs a list of rendered-page operations in list order, sending each either to the document
 * session or to the layout surface taken once from session.getLayout(). The operation's page-info
 * kind becomes a case number through OrdinalMap. That case fixes both the class the operation is
 * cast to and the interface required of the surface. A kind the map leaves at 0 throws
 * IllegalStateException after the earlier operations have already run.
 */
using cytanor.report.renderer.doc;
using java.lang;
using java.util;

namespace cytanor.report.renderer.doc.controller
{
	public class OperationDispatcher : Object, IRendererController
	{
		private IDocumentSession session;

		private IGraphicsSurface surface;

		internal OperationDispatcher(IDocumentSession session)
		{
			this.session = session;
			surface = session.getLayout();
		}

		public virtual void Register(List operations)
		{
			Iterator iterator = operations.iterator();
			while (iterator.hasNext())
			{
				IRenderedPageInfo operation = (IRenderedPageInfo)iterator.next();
				// A cast that does not match the runtime type of the operation or of the surface
				// throws InvalidCastException.
				switch (OperationSwitchMap.OrdinalMap[operation.GetPageInfo().ordinal()])
				{
				case 1:
				{
					RenderItem item = (RenderItem)operation;
					item.Emit(session);
					break;
				}
				case 2:
				{
					PartCommandBase part = (PartCommandBase)operation;
					part.Accept(surface);
					break;
				}
				case 3:
				{
					RenderCommand command = (RenderCommand)operation;
					command.Execute((IDocumentPainter)surface);
					break;
				}
				case 4:
				{
					ActionBase action = (ActionBase)operation;
					action.Accept((IDocumentPageRenderer)surface);
					break;
				}
				case 5:
				{
					LayoutCommandBase layoutCommand = (LayoutCommandBase)operation;
					layoutCommand.Accept((ILayoutRenderer)surface);
					break;
				}
				case 6:
				{
					CommandBase valueCommand = (CommandBase)operation;
					valueCommand.Accept((IValueFormatter)surface);
					break;
				}
				case 7:
				{
					RenderCommand2 textCommand = (RenderCommand2)operation;
					textCommand.Visit((ITextLayoutWriter)surface);
					break;
				}
				case 8:
				{
					RenderCommandBase tableCommand = (RenderCommandBase)operation;
					tableCommand.Execute((ITableRenderer)surface);
					break;
				}
				default:
					throw new IllegalStateException(new StringBuilder().
						append("Unknown operation: ").
						append(operation).
						toString());
				}
			}
		}

		/// <summary>
		/// True only when the surface implements IValueFormatter, the interface that case 6 casts
		/// to.
		/// </summary>
		public virtual bool HasPendingChanges()
		{
			return surface is IValueFormatter;
		}

		/// <summary>
		/// True when the surface's runtime class is type itself or extends or implements it.
		/// </summary>
		public virtual bool Supports(Class type)
		{
			return type.isAssignableFrom(Object.instancehelper_getClass(surface));
		}

		internal class OperationSwitchMap : Object
		{
			/// <summary>
			/// Indexed by LayoutType ordinal and sized to its number of values; entries never set
			/// stay 0 and so reach the default case.
			/// </summary>
			internal static int[] OrdinalMap;

			static OperationSwitchMap()
			{
				OrdinalMap = new int[LayoutType.values().Length];
				// Each assignment has its own try, so a LayoutType constant missing at runtime
				// raises NoSuchFieldError and leaves only its own entry at 0 while the rest stay
				// mapped.
				try
				{
					OrdinalMap[LayoutType.DocumentWriter.ordinal()] = 1;
				}
				catch (NoSuchFieldError)
				{
				}
				try
				{
					OrdinalMap[LayoutType.Layout.ordinal()] = 2;
				}
				catch (NoSuchFieldError)
				{
				}
				try
				{
					OrdinalMap[LayoutType.FixedLayout.ordinal()] = 3;
				}
				catch (NoSuchFieldError)
				{
				}
				try
				{
					OrdinalMap[LayoutType.StyledLayout.ordinal()] = 4;
				}
				catch (NoSuchFieldError)
				{
				}
				try
				{
					OrdinalMap[LayoutType.EditableLayout.ordinal()] = 5;
				}
				catch (NoSuchFieldError)
				{
				}
				try
				{
					OrdinalMap[LayoutType.ValueLayout.ordinal()] = 6;
				}
				catch (NoSuchFieldError)
				{
				}
				try
				{
					OrdinalMap[LayoutType.HtmlLayout.ordinal()] = 7;
				}
				catch (NoSuchFieldError)
				{
				}
				try
				{
					OrdinalMap[LayoutType.TableLayout.ordinal()] = 8;
				}
				catch (NoSuchFieldError)
				{
				}
			}
		}
	}
}
