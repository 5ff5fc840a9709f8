using System;
using PureMVC.Interfaces;
namespace PureMVC.Interfaces
{
    /// <summary>
    /// ProxyName has only a getter, so the name is fixed per instance. Data is an untyped object
    /// that callers must cast. OnRegister and OnRemove are the hooks run when the proxy is added to
    /// and removed from the Model.
    /// </summary>
    public interface IProxy
    {
	/**
	 * <P>
	 * Implement this interface if you want to create <code>IProxy</code> elements that will
	 * be controlled and managed directly by the <code>Model</code> singleton
	 * (rather than wrapped in an IProxy Observer and managed by
	 * <code>ModelLocator</code>).
	 * </P>
	 */
	/**
	 * <P>
	 * Get the <code>IProxy</code> instance name
	 * </P>
	 * 
	 * @return string
	 */
       string ProxyName { get; }
	/**
	 * <P>
	 * Set the data object
	 * </P>
	 * 
	 * @param Object data
	 */
	/**
	 * <P>
	 * Get the data object
	 * </P>
	 * 
	 * @return Object
	 */
        object Data { get; set; }
	/**
	 * <P>
	 * Called when the IProxy instantiated and added to <code>Model._model</code>. Registers this instance with the
	 * centralized <code>Model</code>.
	 * </P>
	 * <P>
	 * Register <code>IProxy</code>s with model <code>
     * m.RegisterProxy(IProxy proxy)
	 * </code></P>
	 */
        void OnRegister();
	/**
	 * <P>
	 * Called when the IProxy instance is removed via its <code>Model</code>'s RemoveProxy method. Enables the
	 * IProxy to perform some deconstruction and cleanup.
	 * </P>
	 * 
	 */
        void OnRemove();
    }
}
