// A stand-in for the Unity engine, which is not here: only the members that this project's lines
// call, each doing the plain work its callers expect. No physics, rendering or scene files.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		static List<Object> objects = new List<Object>();
		
		public Object() {
			objects.Add(this);
		}
		
		public static implicit operator bool(Object exists) {
			return exists != null && objects.Contains(exists);
		}
		
		public static void Destroy(Object obj) {
			objects.Remove(obj);
		}
		
		// Every live object of the type, in an array of that type.
		public static Object[] FindObjectsOfType(Type type) {
			List<Object> found = objects.FindAll(type.IsInstanceOfType);
			Array result = Array.CreateInstance(type, found.Count);
			Array.Copy(found.ToArray(), result, found.Count);
			return (Object[])result;
		}
		
		public static Object[] FindSceneObjectsOfType(Type type) {
			return FindObjectsOfType(type);
		}
	}
	
	public class GameObject : Object {
		public string name;
		public Transform transform = new Transform();
		
		public GameObject(string name) {
			this.name = name;
		}
		
		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			return component;
		}
	}
	
	public class Component : Object {
		GameObject owner;
		// Throws once destroyed, as in the engine.
		public GameObject gameObject { get { return this ? owner : throw new InvalidOperationException(); } set { owner = value; } }
		public Transform transform { get { return gameObject.transform; } }
	}
	
	public class Behaviour : Component {
		public bool enabled = true;
	}
	
	public class MonoBehaviour : Behaviour {
	}
	
	public class Transform {
		public Vector3 eulerAngles;
		
		public void Rotate(float x, float y, float z) {
			eulerAngles = new Vector3((eulerAngles.x + x) % 360, (eulerAngles.y + y) % 360, (eulerAngles.z + z) % 360);
		}
	}
	
	public class Rigidbody : Component {
		public bool isKinematic;
		public Vector3 velocity;
		public Vector3 angularVelocity;
	}
	
	public class ParticleEmitter : Component {
		public bool emit = true;
		public bool enabled = true;
		Particle[] all = new Particle[0];
		// A copy, as in the engine: edits count once the array is assigned back.
		public Particle[] particles {
			get { return (Particle[])all.Clone(); }
			set { all = (Particle[])value.Clone(); }
		}
	}
	
	public struct Particle {
		public Vector3 velocity;
		public float angularVelocity;
	}
	
	public struct Vector3 {
		public float x, y, z;
		
		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
		
		public override string ToString() {
			return "(" + x + ", " + y + ", " + z + ")";
		}
	}
	
	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}
	
	public enum KeyCode { None, Space }
	
	public static class Input {
		// Set by the host to the key released in this frame.
		public static KeyCode keyUp;
		
		public static bool GetKeyUp(KeyCode key) {
			return key == keyUp;
		}
	}
}
