using CyviRel.Extensibility.ExternalRepositories;
using System;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Indexing
{
    /// <summary>
    /// Represents a crawler with an automatic position handled internally
    /// </summary>
    public abstract class StatefulCrawler : IDisposable
    {
        private bool disposedValue;

        /// <summary>
        /// Crawler object
        /// </summary>
        protected abstract ICrawler Crawler { get; }

        /// <summary>
        /// The current position
        /// </summary>
        protected Position CurrentPosition { get; set; }

        /// <summary>
        /// Check if the crawler has more objects available from the expected position given in the parameter
        /// </summary>
        /// <param name="position"></param>
        /// <returns></returns>
        /// <exception cref="InvalidCrawlerPositionException"></exception>
        public bool HasMoreObjects(Position position)
        {
            if (!EnsureCorrectPosition(position))
            {
                throw new InvalidCrawlerPositionException(position);
            }

            return Crawler.HasMoreObjects;
        }


        /// <summary>
        /// Can return removed objects
        /// </summary>
        public bool CanReturnRemovedObjects => Crawler.CanReturnRemovedObjects;

        /// <summary>
        /// Gets current position for the crawler
        /// </summary>
        /// <returns></returns>
        public Position GetCurrentPosition()
        {
            if (!CurrentPosition.HasValue)
            {
                CurrentPosition = Position.Create(Crawler.GetCurrentPositionAsString());
            }

            return CurrentPosition;
        }

        /// <summary>
        /// Gets the next batch of object changes
        /// </summary>
        /// <param name="position">The position where the enumeration should continue - the result of a call to GetCurrentPosition</param>
        /// <param name="preferredBatchSize">The number of objects which should be returned (if they exist)</param>
        /// <exception cref="InvalidCrawlerPositionException"></exception>
        public CrawlerResponse GetNextBatch(Position position, int preferredBatchSize)
        {
            if (!EnsureCorrectPosition(position))
            {
                throw new InvalidCrawlerPositionException(position);
            }


            CrawlerResponse response;
            try
            {
                response = Crawler.GetNextBatch(preferredBatchSize);
                CurrentPosition = default;
            }
            catch (Exception)
            {
                CurrentPosition = default;
                throw;
            }

            return response;
        }

        /// <summary>
        /// Tries to move to the specified position - returns false if the change failed
        /// </summary>
        /// <param name="position"></param>
        /// <returns></returns>
        public bool MoveToPosition(Position position)
        {
            return EnsureCorrectPosition(position);
        }

        // Private method for ensuring the crawler is at the expected position
        private bool EnsureCorrectPosition(Position expectedPosition)
        {
            bool result = false;
            if (!expectedPosition.HasValue)
            {
                throw new ArgumentNullException(nameof(expectedPosition));
            }

            if (!CurrentPosition.HasValue)
            {
                result = Crawler.MoveToPosition(expectedPosition.Value);
                if (result)
                {
                    CurrentPosition = expectedPosition;
                }
                else
                {
                    CurrentPosition = default;
                }
            }
            else if (!CurrentPosition.Equals(expectedPosition))
            {
                result = Crawler.MoveToPosition(expectedPosition.Value);
                if (result)
                {
                    CurrentPosition = expectedPosition;
                }
                else
                {
                    CurrentPosition = default;
                }
            }
            else
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Expected position for calls to the crawler object
        /// </summary>
        public struct Position
        {
            /// <summary>
            /// Value of the position
            /// </summary>
            public string Value { get; set; }

            /// <summary>
            /// Has valid  position value
            /// </summary>
            public bool HasValue => !string.IsNullOrEmpty(Value);

            /// <summary>
            /// Creates a new position
            /// </summary>
            /// <param name="position"></param>
            /// <returns></returns>
            public static Position Create(string position)
            {
                return new Position() { Value = position };
            }

            /// <inheritdoc />
            public override bool Equals(object obj)
            {
                if (!(obj is Position))
                {
                    return false;
                }

                Position otherPosition = (Position)obj;

                if (HasValue != otherPosition.HasValue)
                {
                    return false;
                }

                return !HasValue || Value.Equals(otherPosition.Value);
            }

            /// <inheritdoc />
            public override int GetHashCode()
            {
                if (HasValue)
                {
                    return Value.GetHashCode();
                }
                else
                {
                    return 0;
                }
            }

            /// <inheritdoc />
            public override string ToString()
            {
                if (HasValue)
                {
                    return Value;
                }
                else
                {
                    return "";
                }
            }
        }

        #region IDisposable Support

        /// <summary>
        /// Disposes the object
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    Crawler.Dispose();
                }

                disposedValue = true;
            }
        }

        /// <summary>
        /// Disposes the object
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }
        #endregion
    }
}
