/*
 * Passes observed LaborCategoriesAndDepartments values on to the injected handler: each OnNext
 * value goes to Initialize, and each error goes to HandleError.
 */
using Newtonsoft.Json;
using System;
using BrideLor.Interfaces;
using BrideLor.ViewModels;

namespace BrideLor
{
    public class LaborCategoriesDetailsLoader : IObserver<LaborCategoriesAndDepartments>
    {
        private readonly IObservableDataHandler<LaborCategoriesAndDepartments> _handler;

        public LaborCategoriesDetailsLoader(IObservableDataHandler<LaborCategoriesAndDepartments> handler)
        {
            _handler = handler;
        }

        public void OnNext(LaborCategoriesAndDepartments value)
        {
            _handler.Initialize(value);
        }

        public void OnError(Exception error)
        {
            _handler.HandleError(error);
        }

        /// <summary>
        /// Completion does nothing, so the handler gets no end-of-stream signal.
        /// </summary>
        public void OnCompleted() { }
    }
}
