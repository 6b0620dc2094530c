// Stand-in of the Prime31 Android plugins: the social plugin's Facebook.instance.postImage, the
// in-app purchase wrapper IAP / IAPProduct, and Utils.logObject. Reaches no network: calls are
// logged to each class's Sent list; purchases are REFUSED (callback false) unless a test sets
// IAP.StandInApprovesPurchases.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
    public class Facebook
    {
        public static readonly List<string> Sent = new List<string>();

        private static readonly Facebook theInstance = new Facebook();
        private int nextPhotoId = 1;

        public static Facebook instance
        {
            get { return theInstance; }
        }

        /// <summary>Logs the post and answers with no error and a result holding the new photo id.</summary>
        public void postImage(byte[] image, string message, Action<string, object> completionHandler)
        {
            StandInLog.Record(Sent, "[Prime31.Facebook] postImage " + (image != null ? image.Length : 0) + " bytes: " + message);
            var result = new Dictionary<string, object> { { "id", "stand-in-photo-" + nextPhotoId++ } };
            if (completionHandler != null)
                completionHandler(null, result);
        }
    }

    /// <summary>A store product as answered by requestProductData.</summary>
    public class IAPProduct
    {
        public string productId;
        public string price;

        public override string ToString()
        {
            return productId + " " + price;
        }
    }

    public class IAP
    {
        public static readonly List<string> Sent = new List<string>();

        /// <summary>Test control: when true, purchaseConsumableProduct answers true. Default false: every
        /// purchase the game starts fails and grants nothing.</summary>
        public static bool StandInApprovesPurchases;

        public static void init(string publicKey)
        {
            StandInLog.Record(Sent, "[IAP] init");
        }

        /// <summary>Answers with one product per Android id (the iOS ids if none), each at a plain price.</summary>
        public static void requestProductData(string[] iosProductIds, string[] androidProductIds, Action<List<IAPProduct>> completionHandler)
        {
            string[] ids = androidProductIds ?? iosProductIds ?? new string[0];
            StandInLog.Record(Sent, "[IAP] requestProductData " + string.Join(",", ids));
            var products = new List<IAPProduct>();
            foreach (string id in ids)
                products.Add(new IAPProduct { productId = id, price = "$0.99" });
            if (completionHandler != null)
                completionHandler(products);
        }

        public static void purchaseConsumableProduct(string productId, Action<bool> completionHandler)
        {
            bool approved = StandInApprovesPurchases;
            StandInLog.Record(Sent, "[IAP] purchase " + productId + (approved ? " approved (test)" : " refused"));
            if (completionHandler != null)
                completionHandler(approved);
        }
    }

    public class Utils
    {
        /// <summary>Logs the object as plain text: dictionaries and lists item by item.</summary>
        public static void logObject(object obj)
        {
            Debug.Log(StandInLog.Format(obj));
        }
    }
}
