/*
 * List of Type objects whose generic Add, Contains and Remove accept only subtypes of TBaseType.
 */
using System;
using System.Collections.Generic;

namespace Galbenia.Collections
{   
    public interface ITypeList<in TBaseType> : IList<Type>
    {
        void Add<T>() where T : TBaseType;

        bool Contains<T>() where T : TBaseType;

        void Remove<T>() where T : TBaseType;
    }
}
