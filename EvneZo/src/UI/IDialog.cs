/*
 * Basic dialog contracts: a dialog that can run and close, OK and Cancel callbacks, and a dialog
 * that accepts a typed observer.
 */
using System.Windows.Forms;

namespace EvneZo.UI
{
	public interface IDialog
	{
		void Run();
		void Close();
	}

	public interface IDialogObserver
	{
		void OkActivated();
		void CancelActivated();
	}

	public interface IObservableDialog<TObserver>
		: IDialog
	{
		void SetObserver(TObserver observer);
	}
}
