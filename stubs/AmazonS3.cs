// Stand-in for the com.amazon.s3 client library: Amazon S3 cannot be had here. A bucket is a
// folder and an object a file, under the folder named by environment variable S3_ROOT, else "s3"
// in the temp folder. Only the members that DaAmasonS3 calls are here; the key pair and the
// calling format are taken and not used.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace com.amazon.s3
{
    public enum CallingFormat
    {
        Path,
        Subdomain
    }

    public class S3Object
    {
        public S3Object(string data, IDictionary metadata)
        {
            Data = data;
            Metadata = metadata;
        }

        public string Data { get; private set; }

        public IDictionary Metadata { get; private set; }
    }

    public class Response
    {
        public HttpStatusCode Status { get; internal set; }
    }

    public class GetResponse : Response
    {
        public S3Object Object { get; internal set; }
    }

    public class ListEntry
    {
        public string Key { get; internal set; }
    }

    public class ListBucketResponse : Response
    {
        public List<ListEntry> Entries { get; internal set; }
    }

    public class AWSAuthConnection
    {
        private readonly string root;

        public AWSAuthConnection(string awsAccessKeyId, string awsSecretAccessKey, CallingFormat format)
        {
            root = Environment.GetEnvironmentVariable("S3_ROOT");
            if (string.IsNullOrEmpty(root))
            {
                root = Path.Combine(Path.GetTempPath(), "s3");
            }
        }

        public Response createBucket(string bucket, IDictionary headers)
        {
            Directory.CreateDirectory(Path.Combine(root, bucket));
            return new Response { Status = HttpStatusCode.OK };
        }

        /// <summary>
        /// Lists every key of the bucket; prefix, marker, maxKeys and delimiter are not applied.
        /// </summary>
        public ListBucketResponse listBucket(string bucket, string prefix, string marker, int maxKeys, string delimiter)
        {
            string folder = Path.Combine(root, bucket);
            var response = new ListBucketResponse { Status = HttpStatusCode.NotFound, Entries = new List<ListEntry>() };
            if (Directory.Exists(folder))
            {
                response.Status = HttpStatusCode.OK;
                foreach (string file in Directory.GetFiles(folder))
                {
                    response.Entries.Add(new ListEntry { Key = Path.GetFileName(file) });
                }
            }
            return response;
        }

        public Response put(string bucket, string key, S3Object obj, IDictionary headers)
        {
            if (!Directory.Exists(Path.Combine(root, bucket)))
            {
                return new Response { Status = HttpStatusCode.NotFound };
            }
            File.WriteAllText(Path.Combine(root, bucket, key), obj.Data);
            return new Response { Status = HttpStatusCode.OK };
        }

        public GetResponse get(string bucket, string key, IDictionary headers)
        {
            string file = Path.Combine(root, bucket, key);
            if (!File.Exists(file))
            {
                return new GetResponse { Status = HttpStatusCode.NotFound, Object = new S3Object("NoSuchKey: " + bucket + "/" + key, null) };
            }
            return new GetResponse { Status = HttpStatusCode.OK, Object = new S3Object(File.ReadAllText(file), null) };
        }
    }
}
