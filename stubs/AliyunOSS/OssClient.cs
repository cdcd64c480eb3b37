// Stand-in for the Aliyun OSS SDK (Aliyun.OSS): keeps the objects in a local folder instead of the
// object-storage service, with no network. The folder is the one the endpoint names when that is a
// local path (e.g. "http:///tmp/oss"), else <persistentDataPath>/oss/<endpoint host>; under it,
// <bucket>/<key>. An image-process request returns the stored object unchanged.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Threading;
using UnityEngine;

namespace Aliyun.OSS
{
	public class ObjectMetadata
	{
		public string CacheControl { get; set; }
		public string ContentType { get; set; }
		public string ETag { get; set; }
	}

	public class GetObjectRequest
	{
		public GetObjectRequest(string bucketName, string key)
		{
			BucketName = bucketName;
			Key = key;
		}

		public string BucketName { get; private set; }
		public string Key { get; private set; }
		public string Process { get; set; }
	}

	public class PutObjectResult
	{
		public string ETag { get; internal set; }
	}

	public class OssObject
	{
		public Stream Content { get; internal set; }
		public ObjectMetadata Metadata { get; internal set; }
	}

	public class OssClient
	{
		private readonly string root;

		public OssClient(string endpoint, string accessKeyId, string accessKeySecret)
		{
			string path = endpoint.Substring(endpoint.IndexOf("://", StringComparison.Ordinal) + 3);
			root = Path.IsPathRooted(path) ? path : Path.Combine(Application.persistentDataPath, "oss", path.Trim('/'));
		}

		/// <summary>Stores the stream's bytes at once, then calls back (on the caller's thread).</summary>
		public IAsyncResult BeginPutObject(string bucketName, string key, Stream content, ObjectMetadata metadata, AsyncCallback callback, object state)
		{
			Result result = new Result(state);
			try
			{
				string file = Path.Combine(root, bucketName, key);
				Directory.CreateDirectory(Path.GetDirectoryName(file));
				using (FileStream fs = File.Create(file))
				{
					content.CopyTo(fs);
				}
				result.value = new PutObjectResult { ETag = ETagOf(file) };
			}
			catch (Exception e)
			{
				result.error = e;
			}
			callback(result);
			return result;
		}

		public PutObjectResult EndPutObject(IAsyncResult asyncResult)
		{
			return (PutObjectResult)((Result)asyncResult).Take();
		}

		/// <summary>Opens the stored object, then calls back (on the caller's thread).</summary>
		public IAsyncResult BeginGetObject(GetObjectRequest getObjectRequest, AsyncCallback callback, object state)
		{
			Result result = new Result(state);
			try
			{
				string file = Path.Combine(root, getObjectRequest.BucketName, getObjectRequest.Key);
				ObjectMetadata metadata = new ObjectMetadata { ETag = ETagOf(file) };
				result.value = new OssObject { Content = File.OpenRead(file), Metadata = metadata };
			}
			catch (Exception e)
			{
				result.error = e;
			}
			callback(result);
			return result;
		}

		public OssObject EndGetObject(IAsyncResult asyncResult)
		{
			return (OssObject)((Result)asyncResult).Take();
		}

		/// <summary>The object's MD5 in upper-case hex, as the service gives ETags.</summary>
		private static string ETagOf(string file)
		{
			using (FileStream fs = File.OpenRead(file))
			{
				return Convert.ToHexString(MD5.HashData(fs));
			}
		}

		private class Result : IAsyncResult
		{
			internal object value;
			internal Exception error;

			internal Result(object state)
			{
				AsyncState = state;
			}

			internal object Take()
			{
				if (error != null)
				{
					throw error;
				}
				return value;
			}

			public object AsyncState { get; private set; }
			public WaitHandle AsyncWaitHandle { get { return new ManualResetEvent(true); } }
			public bool CompletedSynchronously { get { return true; } }
			public bool IsCompleted { get { return true; } }
		}
	}
}
