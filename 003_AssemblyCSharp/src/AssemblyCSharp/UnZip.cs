/*
 * Holds a component whose coroutine requests a URL at high thread priority and yields until the
 * request finishes.
 */
using System.Collections;
using Ionic.Zlib;
using UnityEngine;

namespace AssemblyCSharp
{
	public class UnZip : MonoBehaviour
	{
		private string unzipTestFile = "";

		private string zipTargetFile = "";

		private void Start()
		{
		}

		public IEnumerator SaveServerFilesToLocale(string serverUrl)
		{
			WWW www = new WWW(serverUrl);
			www.threadPriority = ThreadPriority.High;
			yield return www;
		}
	}
}
