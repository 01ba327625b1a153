/*
 * Stores and fetches string objects in Amazon S3 through one AWSAuthConnection that the
 * constructor builds from the credential fields. Every method shares that connection, and put and
 * get report success as a bool based on the HTTP status.
 */
using System;
using System.Net;
using com.amazon.s3;

namespace DataAccess
{
    public class DaAmasonS3
    {
        private AWSAuthConnection _conn;
        private string awsAccessKeyId = "YOUR_AWS_ACCESS_KEY_ID";
        private string awsSecretAccessKey = "YOUR_AWS_SECRET_ACCESS_KEY";
        /// <summary>
        /// A one-element array whose only element keeps its default value; that element is what the
        /// constructor passes as the calling format.
        /// </summary>
        private CallingFormat[] callingFormats = new CallingFormat[1];

        public DaAmasonS3()
        {
            _conn = new AWSAuthConnection(awsAccessKeyId, awsSecretAccessKey, callingFormats[0]);
        }

        public void CreateBucketToS3(string bucketName)
        {
            _conn.createBucket(bucketName, null);
        }

        public ListBucketResponse ListBucket(string bucketName)
        {
            return _conn.listBucket(bucketName, null, null, 0, null);
        }

        public bool PutToBucket(string bucketName, string key, string data)
        {
            Response res = _conn.put(bucketName, key, new S3Object(data, null), null);
            // Any status other than 200 OK counts as failure, including other 2xx codes.
            if (res.Status != HttpStatusCode.OK)
                return false;

            return true;
        }

        public bool GetFromBucket(string bucketName, string key, out string data)
        {
            GetResponse res = _conn.get(bucketName, key, null);
            data = res.Object.Data;
            if (res.Status != HttpStatusCode.OK)
                return false;
            return true;
        }
    }
}
