/*
 * Answers whether this state is of exactly the queried runtime type: a subclass does not match and
 * a null query gives false, unless an override changes that.
 */
using System;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace BingoParty
{
    public abstract partial class BaseState
    {
        public virtual bool Contains(Type query)
        {
            return GetType().Equals(query);
        }
    }
}
