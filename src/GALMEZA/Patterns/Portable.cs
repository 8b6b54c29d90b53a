using UnityEngine;

/// <summary>
/// Use it as root.
/// There will be only one instance of root object in scene
/// </summary>
namespace GALMEZA.Patterns {
    /// <summary>
    /// Singleton base class for MonoBehaviour
    /// </summary>
    /// <typeparam name="T">Solid type for Sinlgeton</typeparam>
    public abstract class Portable<T> : MonoBehaviour where T : MonoBehaviour {
        /// <summary>
        /// Single instance for the object
        /// </summary>
        private static T _instance;

        /// <summary>
        /// Do we have an instance?
        /// </summary>
        public static bool HasInstance {
            // Does not create anything, unlike reading Instance. _instance is separate for each T.
            get { return !IsDestroyed; }
        }

        /// <summary>
        /// Property for check if the instance object can be destroyed
        /// </summary>
        public static bool IsDestroyed {
            // Also true once the instance has been destroyed, because Unity objects compare equal
            // to null after destruction.
            get { return _instance == null; }
        }

        #region common singelton part

        /// <summary>
        /// Is the application quitting?
        /// If yes no more instance exist
        /// </summary>
        private static bool applicationIsQuitting;

        /// <summary>
        /// Getter for object instance.
        /// Try to find instance and if instance is not exist
        /// create new object and attach this script
        /// </summary>
        [System.Obsolete("instance is deprectaed, plase use Instance instaed")]
        public static T instance
        {
            get {
                return Instance;
            }
        }

        /// <summary>
        /// Getter for object instance.
        /// Try to find instance and if instance is not exist
        /// create new object and attach this script
        /// </summary>
        public static T Instance {
            get {
                // After quitting, this returns null rather than creating objects during teardown;
                // callers must handle null.
                if (applicationIsQuitting) {
                    return null;
                }
                if (_instance == null) {
                    // An existing object of type T in the scene is reused first. Only when none is
                    // found is a new GameObject made, named after the type.
                    _instance = FindObjectOfType(typeof (T)) as T;
                    if (_instance == null) {
                        _instance = new GameObject().AddComponent<T>();
                        _instance.gameObject.name = _instance.GetType().Name;
                    }
                }

                return _instance;
            }
        }

        /// <summary>
        /// If destroyed nulify _instance, so
        /// Instance finds or creates a new one
        /// until the application quits
        /// </summary>
        protected virtual void OnDestroy() {
            // Clearing the reference lets the next Instance read find or create a new one.
            // applicationIsQuitting is left unchanged, so recreation is still allowed.
            _instance = null;
        }

        /// <summary>
        /// If aqpplication quit nulify _instance and
        /// set applicationIsQuitting true to prevent
        /// new instance creation on Instance getting
        /// </summary>
        protected virtual void OnApplicationQuit() {
            _instance = null;
            // Stays true for the rest of the run, so Instance returns null from then on.
            applicationIsQuitting = true;
        }

        #endregion
    }

    /// <summary>
    /// Singleton base class for MonoBehaviour
    /// </summary>
    /// <typeparam name="T">Solid type for Sinlgeton</typeparam>
    public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        /// <summary>
        /// Single instance for the object
        /// </summary>
        private static T _instance;

        /// <summary>
        /// Do we have an instance?
        /// </summary>
        public static bool HasInstance {
            get { return !IsDestroyed; }
        }

        /// <summary>
        /// Property for check if the instance object can be destroyed
        /// </summary>
        public static bool IsDestroyed {
            get { return _instance == null; }
        }

        #region common singelton part

        /// <summary>
        /// Was the instance destroyed?
        /// If yes no more instance exist
        /// </summary>
        private static bool applicationIsQuitting;

        /// <summary>
        /// Getter for object instance.
        /// Try to find instance and if instance is not exist
        /// create new object and attach this script
        /// </summary>
        [System.Obsolete("instance is deprectaed, plase use Instance instaed")]
        public static T instance
        {
            get {
                return Instance;
            }
        }

        /// <summary>
        /// Getter for object instance.
        /// Try to find instance and if instance is not exist
        /// create new object and attach this script
        /// </summary>
        public static T Instance {
            get {
                // Unlike Portable, this getter never checks applicationIsQuitting, so it can
                // create a new object even after quit or destroy.
                if (_instance == null) {
                    _instance = FindObjectOfType(typeof (T)) as T;
                    if (_instance == null) {
                        _instance = new GameObject().AddComponent<T>();
                        _instance.gameObject.name = _instance.GetType().Name;
                    }
                }

                return _instance;
            }
        }

        /// <summary>
        /// If destroyed nulify _instance and
        /// set applicationIsQuitting true
        /// </summary>
        protected virtual void OnDestroy() {
            // After this, the next Instance read searches the scene again, or creates a new
            // object.
            _instance = null;
            applicationIsQuitting = true;
        }

        /// <summary>
        /// If aqpplication quit nulify _instance and
        /// set applicationIsQuitting true
        /// </summary>
        protected virtual void OnApplicationQuit() {
            _instance = null;
            applicationIsQuitting = true;
        }

        #endregion
    }
}
