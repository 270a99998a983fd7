/*
 * Declares the handler signature: a sender object plus PostEventArgs.
 */
namespace Scoreoid
{
	public delegate void PostEventHandler(object sender, PostEventArgs e);
}
