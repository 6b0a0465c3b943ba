using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;

namespace Velrotor.ProjectManager
{
    /// <summary>
    /// Provide services for the forms.
    /// Just like COM(+) coclass has interfaces;
    /// It's a method for replacing static class.
    /// </summary>
    public class ClientServices
    {
        #region Fields
        /// <summary>
        /// One static registry shared by every form, keyed by service type; each type may hold only
        /// one service.
        /// </summary>
        static Dictionary<Type, Object> services = new Dictionary<Type, Object>();
        #endregion

        private ClientServices()
        {

        }

        #region Methods

        /// <summary>
        /// Obtain a service object.
        /// </summary>
        /// <param name="type">Type of the service.(Must be abstract or interface)</param>
        /// <returns>A service object.Return null if no service was found.</returns>
        public static Object GetService(Type type)
        {
            Object o;
            // Yields null for an unregistered type instead of throwing.
            services.TryGetValue(type, out o);
            return o;
        }

        /// <summary>
        /// Register a service
        /// </summary>
        /// <param name="type">Type of the service(Normally abstract or interface)</param>
        /// <param name="service">Service object(Must be a subclass of type parameter)</param>
        /// <exception cref="System.InvalidOperationException">Service type is same as other service.</exception>
        public static void RegisterService(Type type, Object service)
        {
            // IsSubclassOf is false for interfaces, so the interface list is checked as well.
            if (!service.GetType().IsSubclassOf(type))
            {
                // service object's interfaces is a convinent replacement for
                // IsSubClassOf method.
                Type[] types = service.GetType().GetInterfaces();
                bool isExists = false;
                foreach (Type t in types)
                {
                    if (t == type)
                    {
                        isExists = true;
                        break;
                    }
                }
                // Rejects a service that neither derives from the type nor implements it directly
                // as an interface.
                if (!isExists)
                {
                    // Not subclass service & Not an interface
                    throw new System.InvalidOperationException();
                }
            }

            // check for duplication
            {
                // A second registration under the same type throws rather than replacing the first
                // service.
                Object o = ClientServices.GetService(type);
                if (o != null)
                {
                    throw new System.InvalidOperationException();
                }
                services.Add(type, service);
            }
        }

        #endregion
    }
}
