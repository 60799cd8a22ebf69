/*
 * Talks to a device through LittleHelperTransactionalDevice to read its info, switch its mode and
 * upload an image. Upload sends a start request with the size, one data request per 32-byte chunk
 * and a finalize request, reporting progress after each. It then waits for a load response and
 * throws unless that response reports no error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using helper;

namespace LittleHelperLib
{
    internal class FirmwareUploadHelper
    {
        static internal DeviceInfoResponse GetDeviceInfo(LittleHelperTransactionalDevice device)
        {
            // Single throws unless exactly one response carrying infoResp comes back.
            var response=device.DoTransaction(new[] {new UsbRequest() {infoReq = new DeviceInfoRequest()}}, x => x.infoResp != null).Single();
            return response.infoResp;
        }

        static internal void ChangeMode(LittleHelperTransactionalDevice device, DeviceMode newMode)
        {
            device.DoTransaction(new[] {new UsbRequest() {changeReq = new ChangeDeviceModeReq() {Mode = newMode}}},null);
        }

        static internal void Upload(LittleHelperTransactionalDevice device, byte[] fileBytes, Action<float> progress)
        {
            // The start message, one message per started 32-byte chunk and the finalize message,
            // e.g. 100 bytes give 6, so the last step reports 1.0.
            var total = (fileBytes.Count() + 31)/32 + 2;
            var n = 0;
            foreach (var transaction in GetProgrammingSequence(fileBytes))
            {
                device.DoTransaction(new[] {transaction},null);
                progress(++n/(float) total);
            }

            // Passes no requests, only a predicate that selects the load response, and Single
            // throws unless exactly one comes back.
            var response = device.DoTransaction(null, x => x.loadResp != null).Single();
            if (response.loadResp.Error != LoaderError.LoaderNoError)
                throw new Exception("Loder Error"+response.loadResp.Error);

        }

        /// <summary>
        /// Lazy: each request is built only as Upload pulls it, so an empty file yields just the
        /// start and finalize requests, matching a total of 2.
        /// </summary>
        static IEnumerable<UsbRequest> GetProgrammingSequence(byte[] file)
        {
            var request = new UsbRequest();
            request.loadStartReq = new LoadStartReq() {Size = (uint) file.Count()};
            yield return request;
            var chunks = MyLinqExtensions.Batch(file, 32);

            UInt32 packetCount = 0;
            // packetCount advances as each chunk is reached, so addresses run 0, 32, 64. ToArray
            // copies each chunk before Batch moves the shared enumerator on.
            foreach (var t in chunks.Select(x=> new UsbRequest()
            {
                loadDataReq = new LoadDataReq () {WriteData = x.ToArray(), Address = packetCount++*32}
            }))
            {
                    yield return t;
            }
            request = new UsbRequest();
            request.loaderFinalizeReq = new LoadFinalizeReq();
            yield return request;
        }        
    }

    static class MyLinqExtensions
    {
        public static IEnumerable<IEnumerable<T>> Batch<T>(this IEnumerable<T> source, int batchSize)
        {
            // Every inner batch reads from this one enumerator, so a caller must read each batch
            // fully and in order before asking for the next.
            using (var enumerator = source.GetEnumerator())
                while (enumerator.MoveNext())
                    yield return YieldBatchElements(enumerator, batchSize - 1);
        }

        /// <summary>
        /// batchSize arrives already reduced by one because Current is yielded first, so 32 gives
        /// Current plus up to 31 more.
        /// </summary>
        private static IEnumerable<T> YieldBatchElements<T>(IEnumerator<T> source, int batchSize)
        {
            yield return source.Current;
            for (int i = 0; i < batchSize && source.MoveNext(); i++)
                yield return source.Current;
        }


    }
}
